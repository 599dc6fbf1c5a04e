/*
 * Exposes two settings to the settings view, writing each straight to the shared local preferences
 * and raising its change event so bindings refresh.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using NasaAppLibrary.Interfaces;

namespace NasaAppLibrary.MVVM
{
    public class SettingsViewModel : ObservableRecipient
    {
        private readonly ILocalPreferences _localSettings;

        public SettingsViewModel(ILocalPreferences localSettings)
        {
            _localSettings = localSettings;            
        }

        /// <summary>
        /// The inverse of ShowOriginalLanguage, like MainViewModel.ShowTranslations.
        /// </summary>
        public bool ShowTranslations
        {
            // Stored inverted: setting true saves ShowOriginalLanguage as false.
            get { return !_localSettings.ShowOriginalLanguage; }
            set { 
                _localSettings.ShowOriginalLanguage = !value;
                OnPropertyChanged(nameof(ShowTranslations));
            }
        }

        public bool PushNotifications
        {
            get { return _localSettings.PushNotificationsEnabled; }
            set { 
                // Model reads this flag after each fetch to decide whether OS features notify.
                _localSettings.PushNotificationsEnabled = value;
                OnPropertyChanged(nameof(PushNotifications));
            }
        }
    }
}
