/*
 * Bootstraps the Xamarin.Forms app. The constructor ties AppResources to the localization
 * manager's culture, then builds a dependency-injection container of singleton view models, feed
 * clients, helpers and the shared Model. Last, it shows MainPage inside a NavigationPage. Both
 * feed clients share one HttpClient, and their base URL is the chosen feed source's URL followed
 * by a language code. The static ServiceProvider is only set once SetupServices has run, so
 * GetViewModel depends on the constructor having finished that step. Analytics start later, in
 * OnStart.
 */
using DailyNasaImage.Implementations;
using DailyNasaImage.Views;
using DailyNasaImage.ViewModels;
using FeederWebApiClient;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Net.Http;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Forms;
using NasaAppLibrary;
using NasaAppLibrary.Interfaces;
using NasaAppLibrary.Enumerations;
using NasaAppLibrary.MVVM;
using NasaAppLibrary.Resources;
using System.Net;
using CommunityToolkit.Mvvm.ComponentModel;

namespace DailyNasaImage
{
    public partial class App : Application
    {
        /// <summary>
        /// Fixed at compile time; GetFeedUrl switches on it to pick the feed URL.
        /// </summary>
        public static readonly FeedSource FEED_SOURCE = FeedSource.APOD;

        #region constructor and onevents

        public App(Action<IServiceCollection> addPlatformServices = null)
        {
            InitializeComponent();

            // Subscribing before Init means any culture change reported from then on is copied
            // into AppResources.Culture.
            LocalizationResourceManager.Current.PropertyChanged += (_, __) => AppResources.Culture = LocalizationResourceManager.Current.CurrentCulture;

            LocalizationResourceManager.Current.Init(AppResources.ResourceManager);

            SetupServices(addPlatformServices);

            // Created after SetupServices, so the container already exists when the page is built.
            MainPage = new NavigationPage(new MainPage());
        }

        protected override void OnStart()
        {
            SetupAnalytics();
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }

        #endregion

        #region setups and providers.

        private void SetupServices(Action<IServiceCollection> addPlatformServices = null)
        {
            IServiceCollection serviceCollection = new ServiceCollection();

            serviceCollection.AddSingleton<MainViewModel>();
            serviceCollection.AddSingleton<SettingsViewModel>();
            serviceCollection.AddSingleton<ImageDetailViewModel>();

            // PreAuthenticate lets later requests send the credentials without first waiting for
            // an authentication challenge.
            var handler = new HttpClientHandler
            {
                Credentials = new NetworkCredential("<feed-api-user>", "<feed-api-key>"),
                PreAuthenticate = true,
            };
            // Decompression is only switched on where the handler supports it.
            if (handler.SupportsAutomaticDecompression)
                    handler.AutomaticDecompression = System.Net.DecompressionMethods.Deflate | System.Net.DecompressionMethods.GZip;
            // This single client is passed to both feed clients, which is why each one's BaseUrl
            // is assigned separately below.
            HttpClient httpClient = new HttpClient(handler);

            FeedItemsClient feedItemsClient = new FeedItemsClient(httpClient);
            serviceCollection.AddSingleton<IFeedItemsClient>(feedItemsClient);

            LatestGuidClient latestGuidClient = new LatestGuidClient(httpClient);
            serviceCollection.AddSingleton<ILatestGuidClient>(latestGuidClient);

            serviceCollection.AddSingleton<ILanguageHelper, LanguageHelper>();
            serviceCollection.AddSingleton<IOSUI, BasicOSUI>();
            serviceCollection.AddSingleton<ILocalStorage, LocalStorage>();
            serviceCollection.AddSingleton<IOSFeatures, BasicOSFeatures>();
            serviceCollection.AddSingleton<ILocalPreferences, LocalPreferences>();

            serviceCollection.AddSingleton<Model>();

            // Platform services go in last. With this container, a later registration of the same
            // service type wins on a single resolve, so a head's own implementation is used.
            addPlatformServices?.Invoke(serviceCollection);

            // Built before the next line, which resolves ILocalPreferences and may get a platform
            // override.
            ServiceProvider = serviceCollection.BuildServiceProvider();

            // A chained assignment, so the URL is computed once and all three properties get the
            // same string.
            feedItemsClient.BaseUrl = latestGuidClient.BaseUrl = ServiceProvider.GetService<ILocalPreferences>().FeedItemUrl = GetFeedUrl() + new LanguageHelper().GetLanguageCode();
        }

        /// <summary>
        /// Each registered view model is a singleton, so repeated calls return the same instance;
        /// an unregistered type yields null.
        /// </summary>
        public static ObservableRecipient GetViewModel<TViewModel>() where TViewModel : ObservableRecipient
            => ServiceProvider.GetService<TViewModel>();

        private void SetupAnalytics()
        {
            AppCenter.Start("android=<android-app-secret>;" +
                    "uwp=<uwp-app-secret>;" +
                    "ios=<ios-app-secret>",
                    typeof(Analytics), typeof(Crashes));
        }

        /// <summary>
        /// Any FeedSource value not listed falls through to the all-sources URL.
        /// </summary>
        private string GetFeedUrl()
        {
            switch (FEED_SOURCE)
            {
                case FeedSource.APOD: return AppConstants.APOD_URL_APPFEEDER;
                case FeedSource.IOTD: return AppConstants.IOTD_URL_APPFEEDER;
                case FeedSource.JPL: return AppConstants.JPL_URL_APPFEEDER;
                case FeedSource.EO: return AppConstants.EO_URL_APPFEEDER;
                case FeedSource.NH: return AppConstants.NH_URL_APPFEEDER;
                case FeedSource.OTS: return AppConstants.OTS_URL_APPFEEDER;
                default: return AppConstants.ALL_URL_APPFEEDER;
            }
        }

        /// <summary>
        /// Null until SetupServices assigns it during construction.
        /// </summary>
        public static IServiceProvider ServiceProvider { get; set; }
        #endregion
    }
}
