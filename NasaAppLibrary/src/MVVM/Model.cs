/*
 * Keeps the feed list and its downloaded files in step with the feed service. The constructor
 * fills Articles from local storage so the app works offline; RefreshLatest checks whether the
 * language or latest guid has changed, then refetches the list, saves it, downloads the newest
 * image, updates OS features and deletes cached files no longer referenced. RefreshAll follows
 * that with a parallel download of every enclosure. The _refreshing flag makes a call that arrives
 * during a refresh return early, and storage and network errors are swallowed so cached data stays
 * in use.
 */
using FeederWebApiClient;
using NasaAppLibrary.Helpers;
using NasaAppLibrary.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace NasaAppLibrary.MVVM
{
    public class Model
    {
        #region Private Variables

        /// <summary>
        /// Set while a refresh is checking or fetching; a RefreshLatest arriving then returns after
        /// only the cache-based OS update.
        /// </summary>
        private bool _refreshing;
        private readonly IFeedItemsClient _feedItemsClient;
        private readonly ILatestGuidClient _latestGuidClient;
        private readonly ILocalStorage _localStorage;
        private readonly ILanguageHelper _languageHelper;
        private readonly IOSFeatures _osFeatures;
        private readonly ILocalPreferences _localPreferences;        

        private FileDownloader _fileDownloader;

        #endregion Private Variables

        public Model(IFeedItemsClient feedItemsClient,
            ILatestGuidClient latestGuidClient,
            ILocalStorage localStorage,
            ILanguageHelper languageHelper,
            ILocalPreferences localPreferences,
            IOSFeatures osFeatures)
        {
            _refreshing = false;
            _feedItemsClient = feedItemsClient;
            _latestGuidClient = latestGuidClient;
            _localStorage = localStorage;
            _languageHelper = languageHelper;
            _localPreferences = localPreferences;
            _osFeatures = osFeatures;

            _fileDownloader = new FileDownloader();

            // Load the cache for offline functionality
            try
            {
                var fromCache = _localStorage.LoadFeedItems();
                Articles = new ObservableCollection<FeedItem>(fromCache);
            }
            catch (Exception)
            {
                // A load failure leaves an empty list rather than failing construction, so
                // MostRecentArticle falls back to an empty FeedItem.
                Articles = new ObservableCollection<FeedItem>();
            }
        }

        #region Public Properties
        public ObservableCollection<FeedItem> Articles { get; private set; }

        public FeedItem MostRecentArticle
        {
            // Articles keeps the order the feed service returned, so the first item counts as
            // newest; an empty list yields a fresh empty FeedItem, never null.
            get { return Articles.FirstOrDefault() ?? new FeedItem(); }
        }

        /// <summary>
        /// Model itself never sets this; MainViewModel.SelectedArticle reads and writes it.
        /// </summary>
        public FeedItem CurrentArticle { get; set; }
        #endregion Public Properties

        #region Public methods
        /// <summary>
        /// Fetch the latest feeditems, download the latest image and update the OS features
        /// </summary>
        /// <returns></returns>
        public async Task RefreshLatest()
        {
            // Show the most recent from cache while waiting for the actual refresh
            if (Articles.Count() > 0)
            {
                try
                {
                    // Runs before the refresh guard and never notifies, so even a call that
                    // returns early refreshes OS features from the cached newest item; its errors
                    // are ignored.
                    _osFeatures.UpdateOSFeatures(MostRecentArticle, false);
                }
                catch (Exception)
                {
                }
            }

            // Just to avoid multiple calls
            if (_refreshing == true)
                return;

            // Set before the await below so a call starting while this one awaits sees the flag
            // and returns.
            _refreshing = true;

            // Lookup the latest guid and download a new copy if necessary
            if (await IsTimeForDownload())
            {
                try
                {
                    // The list is cleared only after the fetch, so a failed fetch keeps the cached
                    // items shown.
                    var items = await _feedItemsClient.GetAsync();
                    // Clearing and re-adding keeps the same collection instance that view models
                    // bind to.
                    Articles.Clear();
                    foreach (var item in items) 
                    { 
                        Articles.Add(item);
                    }
                    // Saved before the downloads so the cache holds the new list even if a later
                    // step throws.
                    _localStorage.SaveFeedItems(Articles);

                    await DownloadLatestImage();                    
                    // Notifies only when push notifications are enabled; the earlier cached update
                    // passes false.
                    _osFeatures.UpdateOSFeatures(MostRecentArticle, _localPreferences.PushNotificationsEnabled);

                    // Keeps exactly the enclosure and thumbnail names of the current items, so
                    // files of items dropped from the feed are removed after the new list is
                    // stored.
                    _localStorage.DeleteAllFilesNotInList(FeedItemHelpers.GetFileNames(Articles));
                }
                catch (Exception) 
                { /* Don't bother the user */ }
                finally 
                {
                    // Cleared on both branches, including a failed fetch, so a later call can
                    // refresh again.
                    _refreshing = false;
                }
            }
            else
            {
                _refreshing = false;
            }
        }        

        /// <summary>
        /// Call Refresh first, then call DownloadAll to get the rest of the images
        /// </summary>
        /// <returns></returns>
        public async Task RefreshAll()
        {
            // When called right after RefreshLatest, as MainViewModel does, the second check
            // compares against the freshly fetched first item and refetches only if language or
            // guid still differ; DownloadAllImages then runs over whatever Articles holds, even if
            // this RefreshLatest returned early.
            await RefreshLatest();
            await DownloadAllImages();
        }
        #endregion Public methods

        #region Download methods

        private async Task DownloadLatestImage()
        {
            if (Articles.Count() > 0)
            {
                // Enclosures whose URL names no image type are skipped here.
                if (MostRecentArticle.IsImage())
                {
                    // Get canonical picture for this guid from appfeeder
                    await DownloadIfNotExists(MostRecentArticle.Enclosure, MostRecentArticle.EnclosureFileName());
                }
            }
        }

        private async Task DownloadLatestThumbnail()
        {
            if (Articles.Count() > 0)
            {
                await DownloadIfNotExists(MostRecentArticle.Thumbnail, MostRecentArticle.ThumbnailFileName());
            }
        }

        public async Task DownloadAllImages()
        {            
            await DownloadAllFullSizeImages();
        }

        public async Task DownloadAllThumbnails()
        {
            // Starts every thumbnail download at once and waits for all; each swallows its own
            // errors, so one bad URL does not stop the rest.
            var allTasks = new List<Task>();
            foreach (var item in Articles)
            {
                allTasks.Add(DownloadIfNotExists(item.Thumbnail, item.ThumbnailFileName()));
            }

            await Task.WhenAll(allTasks);
        }

        public async Task DownloadAllFullSizeImages()
        {
            var allTasks = new List<Task>();
            foreach (var item in Articles)
            {
                // Unlike DownloadLatestImage this does not check IsImage, so every enclosure is
                // requested whatever its type; WhenAll completes even when some downloads fail.
                allTasks.Add(DownloadIfNotExists(item.Enclosure, item.EnclosureFileName()));
            }

            await Task.WhenAll(allTasks);
        }

        private byte[] GetDefaultImage()
        {
            var asm = System.Reflection.Assembly.Load(new System.Reflection.AssemblyName("DailyNasaPhotoPortableClasses"));
            var rm = new System.Resources.ResourceManager("DailyNasaPhotoPortableClasses.Properties.Resources", asm);
            return System.Convert.FromBase64String(rm.GetString("DefaultImageBase64"));
        }

        public async Task<bool> IsTimeForDownload()
        {
            // Returns true when the device language differs from the first item's, compared
            // case-insensitively, or when the service's latest guid differs; false when both match
            // or any step throws. For example stored "en" and device "fr" gives true with no
            // network call, and a first item with no language code gives a null stored code and
            // also true.
            try
            {
                var currentLanguageCode = _languageHelper.GetLanguageCode().ToUpper();
                var storedLanguageCode = MostRecentArticle?.LanguageCode?.ToUpper();
                if (!currentLanguageCode.Equals(storedLanguageCode))
                {
                    // If the user changed the language setting, always download a new copy
                    return true;
                }
                // First check locally, then go through the webservices to check for a new guid
                var currentGuid = (await _latestGuidClient.GetAsync()).ToString();
                if (MostRecentArticle.Guid.Equals(currentGuid))
                {
                    return false;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public async Task DownloadIfNotExists(string url, string fileName)
        {
            try
            {
                // Files are keyed by name only: an existing file is kept without comparing
                // contents. Errors from the check, download or save are swallowed, so a failed
                // item is retried on a later call.
                if (!_localStorage.FileExists(fileName))
                {
                    byte[] bits = await _fileDownloader.GetByteArrayAsync(url);
                    _localStorage.SaveFile(bits, fileName);
                }
            }
            catch (Exception)
            {
                
            }
        }
        #endregion Download methods
    }
}
