using FeederWebApiClient;
using NasaAppLibrary.Interfaces;

namespace DailyNasaImage.Implementations
{
    /// <summary>
    /// Ignore for Xamarin.Forms application
    /// </summary>
    public class BasicOSUI : IOSUI
    {
        /// <summary>
        /// Show an OS stlyle message popup
        /// </summary>
        public void ShowOSMessage(string message)
        {
        }
    }
}
