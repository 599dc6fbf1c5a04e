namespace NasaAppLibrary
{
    public static class AppConstants
    {
        /// <summary>
        /// Placeholder credentials for the feed service; they have to be replaced before a build
        /// can authenticate.
        /// </summary>
        public const string APPFEEDER_USER_NAME = "YOUR_APPFEEDER_USER_NAME";
        public const string APPFEEDER_PASSWORD = "YOUR_APPFEEDER_PASSWORD";
        /// <summary>
        /// Placeholder for the publisher's id on the store, whose page lists all of its apps.
        /// </summary>
        public const string STORE_PUBLISHER_ID = "YOUR_STORE_PUBLISHER_ID";
        // AppFeeder constants
        public const string XML_FILE_NAME = "NASA_V3.XML";

        /// <summary>
        /// Returns the ten newest English items across all providers, with no language code
        /// appended.
        /// </summary>
        public const string ALL_URL_APPFEEDER = "https://feeds.example/api/feeditems/language/en/take/10";
        // The appfeeder url to get the latest photo. The language code is appended based on the user setting
        public const string APOD_URL_APPFEEDER = "https://feeds.example/api/feeditems/provider/3/language/";
        /// <summary>
        /// Store and ad unit identifiers, one set per app; an empty string means that app has no ad
        /// on that platform.
        /// </summary>
        public const string APOD_ADVERTISING_APPLICATION_ID = "YOUR_APOD_STORE_APPLICATION_ID";
        public const string APOD_ADVERTISING_UWP_AD_ID = "YOUR_APOD_UWP_AD_UNIT_ID";

        public const string APOD_ADVERTISING_IOS_AD_ID = "YOUR_APOD_IOS_AD_UNIT_ID";

        public const string APOD_ADVERTISING_ANDROID_AD_ID = "YOUR_APOD_ANDROID_AD_UNIT_ID";
        
        // The appfeeder url to get the latest photo for Insight. The language code is appended based on the user setting
        public const string IOTD_URL_APPFEEDER = "https://feeds.example/api/feeditems/provider/4/language/";
        public const string IOTD_ADVERTISING_APPLICATION_ID = "YOUR_IOTD_STORE_APPLICATION_ID";
        public const string IOTD_ADVERTISING_UWP_AD_ID = "YOUR_IOTD_UWP_AD_UNIT_ID";
        /// <summary>
        /// IOTD has no mobile ad units, only the UWP ones above.
        /// </summary>
        public const string IOTD_ADVERTISING_IOS_AD_ID = "";
        public const string IOTD_ADVERTISING_ANDROID_AD_ID = "";

        // The appfeeder url to get the latest photo for JPL. The language code is appended based on the user setting
        public const string JPL_URL_APPFEEDER = "https://feeds.example/api/feeditems/provider/5/language/";
        /// <summary>
        /// The JPL, EO, NH and OTS apps have no ad identifiers at all.
        /// </summary>
        public const string JPL_ADVERTISING_APPLICATION_ID = "";
        public const string JPL_ADVERTISING_UWP_AD_ID = "";

        // The appfeeder url to get the latest photo for Earth Observatory. The language code is appended based on the user setting
        public const string EO_URL_APPFEEDER = "https://feeds.example/api/feeditems/provider/6/language/";
        public const string EO_ADVERTISING_APPLICATION_ID = "";
        public const string EO_ADVERTISING_UWP_AD_ID = "";

        // The appfeeder url to get the NH newest photo. The language code is appended based on the user setting
        public const string NH_URL_APPFEEDER = "https://feeds.example/api/feeditems/provider/1006/language/";
        public const string NH_ADVERTISING_APPLICATION_ID = "";
        public const string NH_ADVERTISING_UWP_AD_ID = "";

        // The appfeeder url to get the ots latest photo. The language code is appended based on the user setting
        public const string OTS_URL_APPFEEDER = "https://feeds.example/api/feeditems/provider/1007/language/";
        public const string OTS_ADVERTISING_APPLICATION_ID = "";
        public const string OTS_ADVERTISING_UWP_AD_ID = "";

        
        // NASA brand
        public const double NasaBlueR = 11;
        /// <summary>
        /// RGB channels on a 0 to 255 scale; 11, 61, 145 matches the hex NasaBlue "#0B3D91" below.
        /// </summary>
        public const double NasaBlueG = 61;
        public const double NasaBlueB = 145;
        /// <summary>
        /// 252, 61, 33 is the same colour as NasaRed "#FC3D21".
        /// </summary>
        public const double NasaRedR = 252;
        public const double NasaRedG = 61;
        public const double NasaRedB = 33;
        public static readonly string White = "#ffffff";
        public static readonly string Black = "#000000";
        public static readonly string NasaBlue = "#0B3D91";
        public static readonly string NasaRed = "#FC3D21";
        public static readonly string NasaGrey = "#79797C";
    }
}
