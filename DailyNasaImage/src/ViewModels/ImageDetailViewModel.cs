using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using FeederWebApiClient;
using NasaAppLibrary;
using NasaAppLibrary.Interfaces;
using NasaAppLibrary.MVVM;
using PCLStorage;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace DailyNasaImage.ViewModels
{
    /// <summary>
    /// ViewModel for ImageDetailPage
    /// </summary>
    public class ImageDetailViewModel : ObservableRecipient
    {
        /// <summary>
        /// Starts true in WireCommands; nothing shown reads it or clears it again.
        /// </summary>
        private bool _canTranslate;
        private readonly bool _translationVisibility;
        private readonly bool _originalTextVisibility;
        private readonly Model _model;
        private readonly IOSUI _ui;
        private readonly IMediaLibrary _mediaLibrary;
        private CancellationTokenSource _speechCancellationTokenSource;
        private readonly ILocalPreferences _localSettings;
        private readonly IProductLicenses _productLicenses;

        /// <summary>
        /// Ad networks settings
        /// </summary>
        public AdSettings AdSettings { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="model">Current Model</param>
        /// <param name="ui">OS consistant UI</param>
        /// <param name="mediaLibrary">For saving to 'camera roll'</param>
        /// <param name="localSettings">Local key/value settings</param>
        /// <param name="productLicenses">Purchases that hide the ad</param>
        public ImageDetailViewModel(
            Model model,
            IOSUI ui,
            IMediaLibrary mediaLibrary,
            ILocalPreferences localSettings,
            IProductLicenses productLicenses)
        {
            _model = model;
            _ui = ui;
            _mediaLibrary = mediaLibrary;
            _localSettings = localSettings;
            _productLicenses = productLicenses;

            // Commands are created before any binding can run, so the page must be constructed
            // after this returns to see non-null SpeakCommand, StopSpeakingCommand and
            // ShareCommand.
            WireCommands();

            // Starts empty; nothing in this class fills it.
            Articles = new ObservableCollection<FeedItem>();
        }

        private void WireCommands()
        {
            // Refresh, translate, review, more-apps and share-app commands are never assigned
            // here, so bindings to them see null.
            SaveImageCommand = new RelayCommand(SaveImage);
            SpeakCommand = new AsyncRelayCommand(Speak);
            StopSpeakingCommand = new RelayCommand(StopSpeaking);
            ShareCommand = new AsyncRelayCommand(ShareArticle);

            _canTranslate = true;
        }

        /// <summary>
        /// Refresh page
        /// </summary>
        public RelayCommand RefreshCommand { get; private set; }

        /// <summary>
        /// Translate the text
        /// </summary>
        public RelayCommand TranslateCommand { get; private set; }

        /// <summary>
        /// Save image to camera roll
        /// </summary>
        public RelayCommand SaveImageCommand { get; private set; }

        /// <summary>
        /// Speak the text (used for accessibility)
        /// </summary>
        public AsyncRelayCommand SpeakCommand { get; private set; }

        /// <summary>
        /// Stop speaking the text 
        /// </summary>
        public RelayCommand StopSpeakingCommand { get; private set; }

        /// <summary>
        /// Share the image and description
        /// </summary>
        public AsyncRelayCommand ShareCommand { get; private set; }

        /// <summary>
        /// Opens app store page
        /// </summary>
        public RelayCommand ReviewAppCommand { get; private set; }

        /// <summary>
        /// Opens more apps page
        /// </summary>
        public RelayCommand FindMoreAppsCommand { get; private set; }

        /// <summary>
        /// Share this app with others
        /// </summary>
        public RelayCommand ShareAppCommand { get; private set; }

        /// <summary>
        /// True if translations should be displayed
        /// </summary>
        public bool ShowTranslations
        {
            get
            {
                // Always the inverse of ShowOriginalLanguage, so exactly one of the two texts is
                // shown.
                if (_localSettings.ShowOriginalLanguage) { return false; }
                return true;
            }
        }

        /// <summary>
        /// True if the original language should be displayed
        /// </summary>
        public bool ShowOriginalLanguage => _localSettings.ShowOriginalLanguage;

        /// <summary>
        /// Controls visibility of ad
        /// </summary>
        public bool AdVisibility { get { return !_productLicenses.IsAdFree; } }

        /// <summary>
        /// Returns the current selected article
        /// </summary>
        public FeedItem SelectedArticle
        {
            get
            {
                // Read on every access, so it follows whatever article the model currently holds
                // rather than a copy taken at construction.
                return _model.CurrentArticle;
            }
        }

        /// <summary>
        /// True if the currently selected article is an image
        /// </summary>
        public bool SelectedArticleIsImage => _model.CurrentArticle.IsImage();

        /// <summary>
        /// Returns the current article enclosure file name
        /// </summary>
        public string SelectedArticleEnclosureFileName => _model.CurrentArticle.EnclosureFileName();

        /// <summary>
        /// Collection of articles
        /// </summary>
        public ObservableCollection<FeedItem> Articles { get; private set; }

        /// <summary>
        /// Returns the most recent article
        /// </summary>
        public FeedItem MostRecentArticle { get { return _model.MostRecentArticle; } }

        // speak response
        private async Task Speak()
        {
            // Any failure, including the cancellation thrown when StopSpeaking cancels this token,
            // is swallowed so the command never faults.
            try
            {
                // Cancels any speech still running before a new one starts, so only one utterance
                // plays at a time.
                StopSpeaking();

                // A fresh source per call; the previous one is cancelled but not disposed.
                _speechCancellationTokenSource = new CancellationTokenSource();

                await TextToSpeech.SpeakAsync(SelectedArticle.Description, _speechCancellationTokenSource.Token);
            }
            catch(Exception)
            {
                // nop
            }

            // update button notification
            SpeakCommand.NotifyCanExecuteChanged();
            // Runs after speech ends or is cancelled, so button states refresh in both cases.
            StopSpeakingCommand.NotifyCanExecuteChanged();
        }

        // stop speaking
        private void StopSpeaking()
        {
            // Null before the first Speak; the null-conditional makes stopping then a no-op.
            _speechCancellationTokenSource?.Cancel();

            // update button notification
            SpeakCommand.NotifyCanExecuteChanged();
            StopSpeakingCommand.NotifyCanExecuteChanged();
        }

        // save the downloaded image to the camera roll
        private void SaveImage()
        {
            try
            {
                // A missing file (not downloaded yet, or a video) saves nothing.
                IFile file = FileSystem.Current.LocalStorage.GetFileAsync(SelectedArticleEnclosureFileName).Result;
                using (Stream stream = file.OpenAsync(PCLStorage.FileAccess.Read).Result)
                using (MemoryStream memory = new MemoryStream())
                {
                    stream.CopyTo(memory);
                    _mediaLibrary.SavePictureToDisk(Path.GetFileNameWithoutExtension(file.Name), memory.ToArray());
                }
            }
            catch (Exception)
            {
                // nop
            }
        }

        // share article text with image
        private async Task ShareArticle()
        {
            // An article with no Link shares an empty address.
            ShareTextRequest request = new ShareTextRequest
            {
                Text = SelectedArticle.Description ?? string.Empty,
                Title = SelectedArticle.Title ?? string.Empty,
                Uri = SelectedArticle.Link?.ToString() ?? string.Empty
            };
            await Share.RequestAsync(request);
        }
    }
}
