// Stand-in for the ad library DailyAppsCo.Xamarin.Ads: a plain view holding the ad unit and the
// store application id; it shows no ad, and the device prints its unit id.
using Xamarin.Forms;

namespace DailyAppsCo.Xamarin.Ads
{
    public class XPlatformAdView : View
    {
        public string AdUnitId { get; set; }
        public string ApplicationId { get; set; }
    }
}
