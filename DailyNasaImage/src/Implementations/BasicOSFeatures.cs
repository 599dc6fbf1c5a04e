using FeederWebApiClient;
using NasaAppLibrary.Interfaces;

namespace DailyNasaImage.Implementations
{
    /// <summary>
    /// Handheld version doesn't need any extra code
    /// </summary>
    public class BasicOSFeatures : IOSFeatures
    {
        /// <summary>
        /// Updates badges (if available for the plaform)
        /// </summary>
        /// <param name="item">Next photo to display</param>
        /// <param name="notify">if true, push the changes</param>
        public void UpdateOSFeatures(FeedItem item, bool notify)
        {
        }

        /// <summary>
        /// Clears the 'photo is ready to view' notification
        /// </summary>
        public void ClearOSNotifications()
        {
        }
    }
}
