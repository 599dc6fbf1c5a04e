/*
 * Binds the feed views to a shared Model: article properties read straight through to it, and the
 * refresh command runs its latest-item and full-list steps, raising change notifications between
 * them. It also opens the store page for reviewing or for the publisher's other apps, shares the
 * app's store address, and reads the translation flag from the local preferences. SelectedArticle
 * is backed by Model.CurrentArticle, so every holder of the same Model sees the same selection.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using NasaAppLibrary.Interfaces;
using FeederWebApiClient;
using Xamarin.Essentials;

namespace NasaAppLibrary.MVVM
{
    public partial class MainViewModel : ObservableRecipient
    { 
        /// <summary>
        /// Gates RefreshCommand through its CanExecute delegate; WireCommands sets it true.
        /// </summary>
        private bool _canRefresh;        
        private bool _isBusy;

        private readonly Model _model;
        private readonly IOSUI _ui;        
        private readonly ILocalPreferences _localSettings;        

        public AdSettings AdSettings { get; set; }

        public MainViewModel(Model model, IOSUI ui, ILocalPreferences localSettings)
        {
            _model = model;
            _ui = ui;            
            _localSettings = localSettings;
            // Starts on the newest cached item, or on an empty FeedItem when Model loaded nothing
            // from its cache.
            SelectedArticle = _model.MostRecentArticle;

            WireCommands();
        }        

        private void WireCommands()
        {
            _canRefresh = true;
            // The lambda reads _canRefresh each time CanExecute is asked, so after changing the
            // field NotifyCanExecuteChanged must be called for bound controls to update.
            RefreshCommand = new AsyncRelayCommand(Refresh, () => _canRefresh);            
            ReviewAppCommand = new RelayCommand(ReviewApp);
            FindMoreAppsCommand = new RelayCommand(FindMoreApps);
            ShareAppCommand = new RelayCommand(ShareApp);
        }

        #region Commands

        //Device flow
        public AsyncRelayCommand RefreshCommand { get; private set; }

        public RelayCommand ShareCommand { get; private set; }        

        public RelayCommand ReviewAppCommand { get; private set; }
        public RelayCommand FindMoreAppsCommand { get; private set; }
        public RelayCommand ShareAppCommand { get; private set; }

        #endregion Commands

        public bool IsBusy
        {
            get => _isBusy;
            private set => SetProperty(ref _isBusy, value);
        }

        public bool ShowTranslations
        {
            get { return !_localSettings.ShowOriginalLanguage; }
        }

        public bool ShowOriginalLanguage
        {
            get { return _localSettings.ShowOriginalLanguage; }
        }

        public FeedItem SelectedArticle
        {
            // Model raises no change events, so the setter announces the change itself after
            // storing it in Model.CurrentArticle.
            get { return _model.CurrentArticle; }
            set
            {
                _model.CurrentArticle = value;
                OnPropertyChanged(nameof(SelectedArticle));
            }
        }

        public ObservableCollection<FeedItem> Articles
        {
            // Returns Model's own collection, which Model clears and refills in place, so bound
            // lists follow those edits.
            get { return _model.Articles; }
        }

        public FeedItem MostRecentArticle
        {
            get { return _model.MostRecentArticle; }
        }            

        #region Command Handlers

        /// <summary>
        /// IsBusy stays true across both refresh steps and is reset in finally even when a step
        /// throws; any exception reaching here is shown to the user with its source and stack
        /// trace.
        /// </summary>
        public async Task Refresh()
        {
            try
            {
                IsBusy = true;
                await _model.RefreshLatest();
                // Selecting after the refresh makes the view show the newly fetched first item
                // rather than the one picked before.
                SelectedArticle = MostRecentArticle;
                OnPropertyChanged("MostRecentArticle");
                // RefreshAll repeats RefreshLatest and then downloads every full-size image, after
                // which Articles is announced again.
                await _model.RefreshAll();
                OnPropertyChanged("Articles");
            }
            catch (Exception ex)
            {
                _ui.ShowOSMessage(ex.Message + "\n" + ex.Source + "\n" + ex.StackTrace);
            }
            finally
            {
                IsBusy = false;                
            }
        }

        /// <summary>
        /// Opens this app's page on the store, where it can be reviewed.
        /// </summary>
        private void ReviewApp()
        {
            // OpenAsync's task is not awaited, so the command returns at once.
            Launcher.OpenAsync(StoreAppAddress);
        }

        /// <summary>
        /// Opens the store's page of the publisher's apps.
        /// </summary>
        private void FindMoreApps()
        {
            // Appends STORE_PUBLISHER_ID as the id query parameter of the publisher listing
            // address.
            Launcher.OpenAsync("https://play.google.com/store/apps/dev?id=" + AppConstants.STORE_PUBLISHER_ID);
        }

        /// <summary>
        /// Shares the app's name and its store address.
        /// </summary>
        private void ShareApp()
        {
            // Shares the app's display name as the title and its store address as the link.
            Share.RequestAsync(new ShareTextRequest { Title = AppInfo.Name, Uri = StoreAppAddress });
        }

        /// <summary>
        /// Built from the installed package name, so each build points at its own listing.
        /// </summary>
        private static string StoreAppAddress => "https://play.google.com/store/apps/details?id=" + AppInfo.PackageName;

        #endregion Command Handlers
    }
}
