/*
 * Checks the rules under the app's pages one at a time, without typing commands: how feed items
 * name and classify their files, how the language code is picked, when a download is due, and what
 * the storage, converters and media library do on good and bad input. Tests that touch storage
 * open a Phone first, so LocalStorage and the converters work in its files folder. The download
 * test talks to the phone's feed server until StopServer is called.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using DailyNasaImage.Converters;
using DailyNasaImage.Droid.Implementations;
using DailyNasaImage.Implementations;
using FeederWebApiClient;
using NasaAppLibrary;
using NasaAppLibrary.Helpers;
using NasaAppLibrary.MVVM;
using NasaAppLibrary.Resources;
using Xamarin.Forms;
using Xunit;

namespace DailyNasaImage.Tests
{
    /// <summary>
    /// The rules, branches and error paths that the jobs rest on.
    /// </summary>
    public class RulesTests
    {
        [Fact]
        public void FileNamesKeepTheLastSegmentWithoutItsQuery()
        {
            // The name is the text after the last slash with its query removed. For an address
            // ending in a slash followed by a query, the result is the query itself, as the second
            // case records.
            Assert.Equal("pic.jpg", new FeedItem { Enclosure = "http://host/a/pic.jpg?x=1" }.EnclosureFileName());
            Assert.Equal("?x=1", new FeedItem { Enclosure = "http://host/a/?x=1" }.EnclosureFileName());
            // Thumbnail names get a tn_ prefix. An item with no address gives an empty name for
            // both.
            Assert.Equal("tn_small.png", new FeedItem { Thumbnail = "http://host/small.png?s=2" }.ThumbnailFileName());
            Assert.Equal("", new FeedItem().EnclosureFileName());
            Assert.Equal("", new FeedItem().ThumbnailFileName());
        }

        [Fact]
        public void ImagesAndVideosAreToldByTheirAddress()
        {
            // The image check ignores the extension's case and also accepts a format given in the
            // query.
            foreach (var image in new[] { "a/b.JPG", "a/b.jpeg", "a/b.png", "a/b.gif", "a/b?format=jpg" })
                Assert.True(new FeedItem { Enclosure = image }.IsImage(), image);
            // An embed address counts as a video and not an image, while a png address is not a
            // video.
            var video = new FeedItem { Enclosure = "https://www.youtube.com/embed/abc" };
            Assert.False(video.IsImage());
            Assert.True(video.IsVideo());
            Assert.False(new FeedItem { Enclosure = "a/b.png" }.IsVideo());
        }

        [Fact]
        public void GetFileNamesGivesEnclosureThenThumbnailOfEachItem()
        {
            var items = new[] { new FeedItem { Enclosure = "a/1.png", Thumbnail = "a/1s.png" }, new FeedItem() };

            // Each item adds two entries in order, enclosure then thumbnail, and an item with no
            // addresses still adds two empty names.
            Assert.Equal(new List<string> { "1.png", "tn_1s.png", "", "" }, FeedItemHelpers.GetFileNames(items));
        }

        [Theory]
        [InlineData("zh-CN", "ZH-CHS")]
        [InlineData("zh-TW", "ZH-CHT")]
        [InlineData("pt-BR", "PT")]
        [InlineData("ja-JP", "EN")]
        [InlineData("", "EN")]
        public void LanguageCodeComesFromTheListOrIsEnglish(string culture, string code)
        {
            // AppResources.Culture decides the code. The finally resets it to null, so later tests
            // follow the current culture again.
            AppResources.Culture = new CultureInfo(culture);
            try
            {
                // Chinese keeps its script variant and Brazilian Portuguese uses only PT. A
                // culture not in the list, or the invariant culture, falls back to EN.
                Assert.Equal(code, new LanguageHelper().GetLanguageCode());
            }
            finally
            {
                AppResources.Culture = null;
            }
        }

        [Fact]
        public async Task IsTimeForDownloadWhenTheLanguageOrTheLatestGuidChanged()
        {
            using var phone = new Phone();
            var latest = "6f1c2a9e-3b4d-4e5f-8a7b-1c2d3e4f5a01";
            var url = "https://feeds.example/api/feeditems/provider/3/language/EN";
            // Each check saves one cached item with the given guid and language, then asks a new
            // Model whether to download, comparing against the feed server's latest guid and the
            // current language code.
            Func<string, string, Task<bool>> isTime = (guid, language) =>
            {
                var storage = new LocalStorage();
                storage.SaveFeedItems(new[] { new FeedItem { Guid = guid, LanguageCode = language } });
                var http = new HttpClient();
                return new Model(new FeedItemsClient(http) { BaseUrl = url }, new LatestGuidClient(http) { BaseUrl = url },
                    storage, new LanguageHelper(), null, new BasicOSFeatures()).IsTimeForDownload();
            };

            // A different language is due, a lower-case en is not, and a guid other than the
            // latest is due. With the server stopped, the check gives false instead of failing.
            Assert.True(await isTime(latest, "DE"));
            Assert.False(await isTime(latest, "en"));
            Assert.True(await isTime("6f1c2a9e-3b4d-4e5f-8a7b-1c2d3e4f5a00", "EN"));
            phone.StopServer();
            Assert.False(await isTime("6f1c2a9e-3b4d-4e5f-8a7b-1c2d3e4f5a00", "EN"));
        }

        [Fact]
        public void DeleteAllFilesNotInListKeepsListedImagesAndOtherFiles()
        {
            using var phone = new Phone();
            Directory.CreateDirectory(phone.Files);
            foreach (var name in new[] { "keep.png", "old.jpg", "OLD.JPEG", "gone.png", "NASA_V3.XML", "note.txt" })
                File.WriteAllText(Path.Combine(phone.Files, name), name);

            // Listed names must match exactly, so Gone.png does not keep gone.png. Every unlisted
            // jpg, jpeg or png file is deleted whatever the case of its extension, and other files
            // stay.
            new LocalStorage().DeleteAllFilesNotInList(new[] { "keep.png", "Gone.png" });

            Assert.Equal(new[] { "NASA_V3.XML", "keep.png", "note.txt" }, Directory.GetFiles(phone.Files).Select(Path.GetFileName).OrderBy(name => name, StringComparer.Ordinal));
            // The kept feed file holds only its own name as text, so loading it must throw.
            Assert.ThrowsAny<Exception>(() => new LocalStorage().LoadFeedItems());
        }

        [Fact]
        public async Task ConvertersGiveTextPathsAndStreamsOrNothing()
        {
            using var phone = new Phone();
            Directory.CreateDirectory(phone.Files);
            File.WriteAllText(Path.Combine(phone.Files, "pic.png"), "pic");
            var date = new DateTimeOffset(2026, 12, 13, 0, 0, 0, TimeSpan.Zero);

            // Only a DateTimeOffset is converted, using the long date pattern of the current
            // culture. A date given as a string gives null.
            Assert.Equal(date.ToString("D"), new DateTimeOffsetToStringConverter().Convert(date, typeof(string), null, null));
            Assert.Null(new DateTimeOffsetToStringConverter().Convert("2026-12-13", typeof(string), null, null));
            // A file name becomes a full path in the files folder only if the file exists;
            // otherwise the result is null.
            Assert.Equal(Path.Combine(phone.Files, "pic.png"), new StringToFilePathConverter().Convert("pic.png", typeof(string), null, null));
            Assert.Null(new StringToFilePathConverter().Convert("missing.png", typeof(string), null, null));
            var source = Assert.IsType<StreamImageSource>(new StringToStreamImageSourceConverter().Convert("pic.png", typeof(ImageSource), null, null));
            // The stream function is called twice, and each call must give a stream that reads the
            // whole content from the start.
            for (var load = 0; load < 2; load++)
                using (var reader = new StreamReader(await source.Stream(CancellationToken.None)))
                    Assert.Equal("pic", reader.ReadToEnd());
            Assert.Null(new StringToStreamImageSourceConverter().Convert("missing.png", typeof(ImageSource), null, null));
        }

        [Fact]
        public void MediaLibraryThatCannotWriteSendsNoBroadcast()
        {
            using var phone = new Phone();
            // Saving null data must fail before any broadcast. The captured output must name
            // ArgumentNullException and hold no broadcast line.
            var printed = Phone.Capture(() => new MediaLibrary().SavePictureToDisk("apod", null));

            Assert.DoesNotContain("broadcast:", printed);
            Assert.Contains("ArgumentNullException", printed);
        }
    }
}
