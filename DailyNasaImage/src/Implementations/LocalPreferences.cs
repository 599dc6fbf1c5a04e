using NasaAppLibrary.Interfaces;
using Xamarin.Essentials;

namespace DailyNasaImage.Implementations
{
    /// <summary>
    /// Simple preferences object. 
    /// </summary>
    class LocalPreferences : ILocalPreferences
    {
        /// <summary>
        /// Keys are the stored names on the device; renaming one silently resets that setting to
        /// its default.
        /// </summary>
        private const string SHOW_ORIGINAL_LANGUAGE_KEY = "SHOW_ORIGINAL_LANGUAGE";
        private const bool SHOW_ORIGINAL_LANGUAGE_DEFAULT = false;

        private const string PUSH_NOTIFICATIONS_KEY = "PUSH_NOTIFICATIONS";
        private const bool PUSH_NOTIFICATIONS_DEFAULT = true;

        private const string FEED_URL_KEY = "FEED_URL";
        /// <summary>
        /// Empty string means no alternative feed is chosen.
        /// </summary>
        private const string FEED_URL_DEFAULT = "";

        /// <summary>
        /// True if the user has requested the untranslaterd version.
        /// </summary>
        public bool ShowOriginalLanguage
        {
            // The default is returned until a value has been set, so a new install shows
            // translated text.
            get { return Preferences.Get(SHOW_ORIGINAL_LANGUAGE_KEY, SHOW_ORIGINAL_LANGUAGE_DEFAULT); }
            set { Preferences.Set(SHOW_ORIGINAL_LANGUAGE_KEY, value); }
        }

        /// <summary>
        /// True if notifications are allowed. Only usable if user has purchased this feature.
        /// Only able to change this setting on the Settings page.
        /// Only able to ask for permission on the Settings page.
        /// </summary>
        public bool PushNotificationsEnabled
        {
            // On by default until the user changes it.
            get { return Preferences.Get(PUSH_NOTIFICATIONS_KEY, PUSH_NOTIFICATIONS_DEFAULT); }
            set { Preferences.Set(PUSH_NOTIFICATIONS_KEY, value); }
        }

        /// <summary>
        /// Alternative RSS feed that the user has elected to download from. Default is "".
        /// A purchase can not remove this url.
        /// Only usable if user has purchased this feature.
        /// </summary>
        public string FeedItemUrl
        {
            get { return Preferences.Get(FEED_URL_KEY, FEED_URL_DEFAULT); }
            set { Preferences.Set(FEED_URL_KEY, value); }
        }
    }
}
