/*
 * Model calls UpdateOSFeatures with the newest item and whether to notify.
 */
using FeederWebApiClient;

namespace NasaAppLibrary.Interfaces
{
    public interface IOSFeatures
    {
        void UpdateOSFeatures(FeedItem item, bool notify);        

        void ClearOSNotifications();
    }
}
