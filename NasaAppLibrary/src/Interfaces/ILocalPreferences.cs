/*
 * Settings that SettingsViewModel writes and Model and MainViewModel read.
 */
namespace NasaAppLibrary.Interfaces
{
    public interface ILocalPreferences
    {
        bool PushNotificationsEnabled { get; set; }
        bool ShowOriginalLanguage { get; set; }
        string FeedItemUrl { get; set; }
    }
}
