/*
 * Drives the whole app through Phone. Each test types commands, reads the screen text that Run
 * returns, and checks it together with the files left in the app's storage. Feed content comes
 * from files under phone.Data, so a test changes what the next start fetches by editing them, and
 * StopServer makes the next start run offline. Starts within one test share the same phone's files
 * and preferences, so they build on each other in the order written.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Android.App;
using Android.OS;
using DailyNasaImage.Droid.Services;
using Microsoft.Extensions.DependencyInjection;
using NasaAppLibrary.Interfaces;
using NasaAppLibrary.MVVM;
using Xunit;

namespace DailyNasaImage.Tests
{
    /// <summary>
    /// The jobs of the app, run on the device against the feed server as a user would.
    /// </summary>
    public class AppTests
    {
        /// <summary>
        /// This is the English description of the Andromeda item, which the detail, share and
        /// speech tests compare against.
        /// </summary>
        private const string Andromeda = "Our nearest large neighbour spans six full moons across the autumn sky.";

        [Fact]
        public void StartLaunchesTheMainPageWithTheServiceAndAnalytics()
        {
            // Run with no commands prints only the launch screen, which must include the lines for
            // the started service and analytics, then the main page's title and its two menu
            // entries.
            using var phone = new Phone();
            var screen = phone.Run();

            Assert.Contains("service: DailyNasaImage.Droid.Services.ContentUpdateService\n", screen);
            Assert.Contains("analytics: started Analytics, Crashes\n", screen);
            Assert.Contains("== Daily NASA Image ==\nmenu: 1 About | 2 Options\n", screen);
            // Building an App with a configure callback must put the given instance into
            // App.ServiceProvider, so a platform can supply its own IOSUI.
            var platformUI = new PlatformUI();
            new App(services => services.AddSingleton<IOSUI>(platformUI));
            Assert.Same(platformUI, App.ServiceProvider.GetService<IOSUI>());
        }

        /// <summary>
        /// This does nothing, because the test only checks that this exact instance comes back from
        /// the provider.
        /// </summary>
        private class PlatformUI : IOSUI
        {
            public void ShowOSMessage(string message)
            {
            }
        }

        [Fact]
        public void RefreshListsTheFeedNewestFirstAndKeepsOnlyListedImages()
        {
            using var phone = new Phone();
            // Rows must come newest first, and the files folder must hold the feed file and each
            // listed image.
            Assert.Contains("row 1: Sunday, December 13, 2026 | The Andromeda Galaxy\nrow 2: Saturday, December 12, 2026 | Launch Seen from Orbit\n", phone.Run());
            Assert.True(File.Exists(Path.Combine(phone.Files, "NASA_V3.XML")));
            Assert.True(File.Exists(Path.Combine(phone.Files, "saturn.png")));

            // Swapping in a new guid, a later date and a new title turns an old item into the
            // newest one, so the next start sees a changed latest guid and downloads again.
            var feed = Path.Combine(phone.Data, "3.json");
            File.WriteAllText(feed, File.ReadAllText(feed)
                .Replace("6f1c2a9e-3b4d-4e5f-8a7b-1c2d3e4f5a04", "6f1c2a9e-3b4d-4e5f-8a7b-1c2d3e4f5a05")
                .Replace("2026-12-10", "2026-12-14").Replace("Saturn at Equinox", "Saturn Again"));
            var screen = phone.Run();

            Assert.Contains("row 1: Monday, December 14, 2026 | Saturn Again\n", screen);
            Assert.DoesNotContain("Saturn at Equinox", screen);
            // saturn.png must survive, because the renamed item still lists it as its image.
            Assert.True(File.Exists(Path.Combine(phone.Files, "saturn.png")));
            File.Delete(feed);
            // A one-item feed replaces everything. After that start, only the feed file and the
            // one listed image may remain among the cached files.
            File.WriteAllText(Path.Combine(phone.Data, "3.json"), "[{\"guid\": \"6f1c2a9e-3b4d-4e5f-8a7b-1c2d3e4f5a06\", \"pubDate\": \"2026-12-15T00:00:00+00:00\", \"enclosure\": \"images/orion.png\", \"title\": \"Orion Only\"}]");
            Assert.Contains("row 1: Tuesday, December 15, 2026 | Orion Only\n", phone.Run());
            Assert.Equal(new[] { "NASA_V3.XML", "orion.png" }, Directory.GetFiles(phone.Files).Select(Path.GetFileName).OrderBy(f => f));
        }

        [Fact]
        public void OfflineStartListsTheCachedItems()
        {
            using var phone = new Phone();
            phone.Run();
            // The first run fills the cache, so the start after StopServer must list the four
            // cached items without the server.
            phone.StopServer();

            Assert.Contains("row 4: Thursday, December 10, 2026 | Saturn at Equinox\n", phone.Run());
            // A new default culture changes only the date format of the cached rows. Titles stay
            // in the cached language, because nothing can be fetched.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo("de-DE");
            Assert.Contains("row 4: Donnerstag, 10. Dezember 2026 | Saturn at Equinox\n", phone.Run());
        }

        [Fact]
        public void ChangedLanguageFetchesTheFeedInThatLanguage()
        {
            using var phone = new Phone();
            Assert.Contains("row 1: Sunday, December 13, 2026 | The Andromeda Galaxy\n", phone.Run());
            // The new culture changes the language code, so the next start downloads the German
            // feed, and the preferences file must then hold the feed address ending in DE.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo("de-DE");

            Assert.Contains("row 1: Sonntag, 13. Dezember 2026 | Die Andromedagalaxie\n", phone.Run());
            Assert.Contains("FEED_URL=https://feeds.example/api/feeditems/provider/3/language/DE", File.ReadAllText(Path.Combine(phone.Storage, "preferences")));
        }

        [Fact]
        public void TappingARowOpensItsDetailWithTheLocalImageOrTheVideo()
        {
            using var phone = new Phone();
            // Rows are numbered from one, and back returns to the list before the second tap.
            var screen = phone.Run("tap 1", "back", "tap 2");

            // An image item shows the cached file from phone.Files, not its feed address, followed
            // by the date, title and description labels.
            Assert.Contains("menu: 1 Share | 2 Save picture | 3 Stop | 4 Play\nimage: " + Path.Combine(phone.Files, "andromeda.png")
                + "\nlabel: Sunday, December 13, 2026\nlabel: The Andromeda Galaxy\nlabel: " + Andromeda + "\n", screen);
            // A video item shows a web view with the embed address on the local server, whatever
            // port it listens on.
            Assert.Matches(@"\nweb: http://127\.0\.0\.1:\d+/youtube/embed/launch2026\nlabel: Saturday, December 12, 2026\nlabel: Launch Seen from Orbit\n", screen);
        }

        [Fact]
        public void TranslationsSwitchChoosesTranslatedOrOriginalTexts()
        {
            // The phone starts with the culture de-DE, so the first download is the German feed.
            using var phone = new Phone("de-DE");
            var screen = phone.Run("menu 2", "toggle 1", "back", "tap 1", "back", "menu 2", "toggle 1", "back", "tap 1");
            // Splitting on the title marker leaves part 0 empty and the launch screen as part 1,
            // then one part per command. So pages[2] is the options page opened by the first menu
            // 2, and pages[9] is the list after the second toggle and back.
            var pages = screen.Split("== ");

            // Translations start on. Turning them off gives original titles with German dates, and
            // turning them on again restores the German texts.
            Assert.Contains("switch 1: on\n", pages[2]);
            Assert.Contains("row 1: Sonntag, 13. Dezember 2026 | The Andromeda Galaxy\n", pages[4]);
            Assert.Contains("label: The Andromeda Galaxy\nlabel: " + Andromeda + "\n", pages[5]);
            Assert.Contains("row 1: Sonntag, 13. Dezember 2026 | Die Andromedagalaxie\n", pages[9]);
            Assert.Contains("label: Die Andromedagalaxie\nlabel: Unser naechster grosser Nachbar ist sechs Vollmonde breit.\n", pages[10]);
        }

        [Fact]
        public void PushNotificationsSettingLastsAcrossStarts()
        {
            using var phone = new Phone();
            Assert.Contains("switch 2: off\n", phone.Run("menu 2", "toggle 2"));

            // The second start must still show switch 2 off, which it can only get from the
            // setting saved during the first start.
            Assert.Contains("label: Push notifications\nswitch 2: off\n", phone.Run("menu 2"));
        }

        [Fact]
        public void AboutShowsTheAppsNameAndVersion()
        {
            using var phone = new Phone();
            // The labels come from the manifest's label and versionName, which the device copies
            // into AppInfo before launch.
            Assert.Contains("== About ==\nlabel: Daily NASA Image\nlabel: 1.0\n", phone.Run("menu 1"));
        }

        [Fact]
        public void ShareSendsTitleDescriptionAndLinkOrAnEmptyAddress()
        {
            using var phone = new Phone();
            // tap 3 opens the third row, an item without a link, so its share must end with an
            // empty address.
            var screen = phone.Run("tap 1", "menu 1", "back", "tap 3", "menu 1");

            Assert.Contains("share: The Andromeda Galaxy | " + Andromeda + " | https://photos.example/2026/12/13/andromeda\n", screen);
            Assert.Contains("share: Orion Nebula | Young stars light up the gas of a nearby stellar nursery. | \n", screen);
        }

        [Fact]
        public void PlaySpeaksTheDescriptionUntilStoppedOrTheUserLeaves()
        {
            using var phone = new Phone();
            // On the detail page, menu 4 is Play and menu 3 is Stop. Leaving with back must also
            // stop the speech, which gives the second stopped line.
            var screen = phone.Run("tap 1", "menu 4", "menu 3", "menu 4", "back");

            Assert.Equal(new[] { "speak: " + Andromeda, "speak: stopped", "speak: " + Andromeda, "speak: stopped" },
                screen.Split('\n').Where(l => l.StartsWith("speak:")));
        }

        [Fact]
        public void SavePictureWritesTheImageToTheGalleryAndScansIt()
        {
            using var phone = new Phone();
            var screen = phone.Run("tap 1", "menu 2");
            // The gallery folder must hold exactly one new file: the image's name plus 17 digits
            // with a jpg extension, byte for byte the cached picture.
            var saved = Directory.GetFiles(Path.Combine(phone.Storage, "DCIM")).Single();

            Assert.Matches(@"^andromeda\d{17}\.jpg$", Path.GetFileName(saved));
            Assert.Equal(File.ReadAllBytes(Path.Combine(phone.Files, "andromeda.png")), File.ReadAllBytes(saved));
            // The media scanner broadcast must carry the saved file's address, so the gallery can
            // pick it up.
            Assert.Contains("broadcast: android.intent.action.MEDIA_SCANNER_SCAN_FILE file://" + saved + "\n", screen);
        }

        [Fact]
        public void DetailShowsTheAndroidAdUnit()
        {
            using var phone = new Phone();
            // The detail page must show the ad view with the Android ad unit id.
            Assert.Contains("\nad: ANDROID_AD_UNIT_ID\n", phone.Run("tap 1"));
        }

        [Fact]
        public void BackgroundServiceRefreshesThroughTheAppsModel()
        {
            using var phone = new Phone();
            var feed = Path.Combine(phone.Data, "3.json");

            // The typing callback edits the feed so that Saturn becomes newest, then queues the
            // service's start command on the main looper, and finally types show.
            var screen = phone.RunTyping(() =>
            {
                File.WriteAllText(feed, File.ReadAllText(feed).Replace("6f1c2a9e-3b4d-4e5f-8a7b-1c2d3e4f5a04", "6f1c2a9e-3b4d-4e5f-8a7b-1c2d3e4f5a05").Replace("2026-12-10", "2026-12-14"));
                // The service must answer Sticky, which asks Android to restart it after it is
                // killed.
                Looper.MainLooper.Post(() => Assert.Equal(StartCommandResult.Sticky, new ContentUpdateService().OnStartCommand(null, 0, 1)));
                return "show";
            });

            // The last screen must list all four items with the changed one first, so the
            // service's refresh reached the list that the page shows.
            Assert.EndsWith("row 1: Monday, December 14, 2026 | Saturn at Equinox\nrow 2: Sunday, December 13, 2026 | The Andromeda Galaxy\n"
                + "row 3: Saturday, December 12, 2026 | Launch Seen from Orbit\nrow 4: Friday, December 11, 2026 | Orion Nebula\n", screen);
        }

        [Fact]
        public void MainViewModelOpensTheStorePagesAndSharesTheApp()
        {
            using var phone = new Phone();
            phone.Run();
            // Phone.Capture collects what the commands print instead of opening or sharing
            // anything.
            var viewModel = (MainViewModel)App.GetViewModel<MainViewModel>();

            var printed = Phone.Capture(() =>
            {
                viewModel.ReviewAppCommand.Execute(null);
                viewModel.FindMoreAppsCommand.Execute(null);
                viewModel.ShareAppCommand.Execute(null);
            });

            // Review and share both use the store page built from the package name read from the
            // manifest. The shared app text has an empty description.
            Assert.Equal("open: https://play.google.com/store/apps/details?id=com.dailynasaimage.droid\n"
                + "open: https://play.google.com/store/apps/dev?id=YOUR_STORE_PUBLISHER_ID\n"
                + "share: Daily NASA Image |  | https://play.google.com/store/apps/details?id=com.dailynasaimage.droid\n", printed);
        }
    }
}
