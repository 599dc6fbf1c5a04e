namespace NasaAppLibrary.Resources
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public class AppResources
    {
        private static ResourceManager resourceMan;

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("NasaAppLibrary.Resources.AppResources", typeof(AppResources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all resource lookups
        /// using this strongly typed resource class.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// Looks up a localized string similar to About.
        /// </summary>
        public static string AppBarAboutMenuText => ResourceManager.GetString("AppBarAboutMenuText", Culture);

        /// <summary>
        /// Looks up a localized string similar to Options.
        /// </summary>
        public static string AppBarOptionsMenuText => ResourceManager.GetString("AppBarOptionsMenuText", Culture);

        /// <summary>
        /// Looks up a localized string similar to Share.
        /// </summary>
        public static string AppBarShareButtonText => ResourceManager.GetString("AppBarShareButtonText", Culture);

        /// <summary>
        /// Looks up a localized string similar to Save picture.
        /// </summary>
        public static string SavePictureText => ResourceManager.GetString("SavePictureText", Culture);

        /// <summary>
        /// Looks up a localized string similar to Stop.
        /// </summary>
        public static string StopButtonText => ResourceManager.GetString("StopButtonText", Culture);

        /// <summary>
        /// Looks up a localized string similar to Play.
        /// </summary>
        public static string PlayButtonText => ResourceManager.GetString("PlayButtonText", Culture);

        /// <summary>
        /// Looks up a localized string similar to Show translations.
        /// </summary>
        public static string ShowTranslationsText => ResourceManager.GetString("ShowTranslationsText", Culture);

        /// <summary>
        /// Looks up a localized string similar to Push notifications.
        /// </summary>
        public static string PushNotificationsText => ResourceManager.GetString("PushNotificationsText", Culture);
    }
}
