// Stand-in for the feed server that the app's feed client calls. It listens on FEEDER_BASE_URL
// (default http://127.0.0.1:5080) and reads its data folder, FEEDER_DATA (default its own data/),
// on every request: one JSON file of items per provider (3.json for provider 3), with their
// translations, and the image files under images/. It serves a provider's items in a language,
// newest first, the same feed's latest guid, the newest items of all providers, and the images.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using FeederWebApiClient;

namespace FeedServer
{
    public static class Program
    {
        public static void Main()
        {
            var baseUrl = Environment.GetEnvironmentVariable("FEEDER_BASE_URL") ?? "http://127.0.0.1:5080";
            using (Start(baseUrl))
            {
                Console.WriteLine("feed server: listening on " + baseUrl);
                Thread.Sleep(Timeout.Infinite);
            }
        }

        /// <summary>
        /// Starts listening; disposing the listener stops the server.
        /// </summary>
        public static HttpListener Start(string baseUrl)
        {
            baseUrl = baseUrl.TrimEnd('/');
            var listener = new HttpListener();
            listener.Prefixes.Add(baseUrl + "/");
            listener.Start();
            Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    var context = await listener.GetContextAsync();
                    _ = Task.Run(() => Serve(context, baseUrl));
                }
            });
            return listener;
        }

        private static void Serve(HttpListenerContext context, string baseUrl)
        {
            var data = Environment.GetEnvironmentVariable("FEEDER_DATA") ?? Path.Combine(AppContext.BaseDirectory, "data");
            var path = context.Request.Url.AbsolutePath;
            var response = context.Response;
            try
            {
                byte[] body = null;
                Match match;
                var image = Path.Combine(data, "images", Path.GetFileName(path));
                if ((match = Regex.Match(path, @"^/api/feeditems/provider/(\d+)/language/([^/]+)(/latestguid)?$")).Success)
                {
                    var items = Items(data, match.Groups[1].Value + ".json", match.Groups[2].Value, baseUrl);
                    if (!match.Groups[3].Success)
                        body = JsonSerializer.SerializeToUtf8Bytes(items);
                    else if (items.Count > 0)
                        body = JsonSerializer.SerializeToUtf8Bytes(items[0].Guid);
                }
                else if ((match = Regex.Match(path, @"^/api/feeditems/language/([^/]+)/take/(\d+)")).Success)
                {
                    body = JsonSerializer.SerializeToUtf8Bytes(Directory.GetFiles(data, "*.json")
                        .SelectMany(file => Items(data, Path.GetFileName(file), match.Groups[1].Value, baseUrl))
                        .OrderByDescending(item => item.PubDate).Take(int.Parse(match.Groups[2].Value)).ToList());
                }
                else if (path.StartsWith("/images/") && File.Exists(image))
                {
                    body = File.ReadAllBytes(image);
                }
                if (body == null)
                    response.StatusCode = 404;
                else
                    response.OutputStream.Write(body, 0, body.Length);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                response.StatusCode = 500;
            }
            finally
            {
                response.Close();
            }
        }

        /// <summary>
        /// The items of one data file in a language, newest first, with addresses made absolute.
        /// </summary>
        private static List<FeedItem> Items(string data, string fileName, string language, string baseUrl)
        {
            var file = Path.Combine(data, fileName);
            if (!File.Exists(file))
                return new List<FeedItem>();
            var items = JsonSerializer.Deserialize<List<DataItem>>(File.ReadAllText(file), new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
            return items.OrderByDescending(item => item.PubDate).Select(item =>
            {
                var translation = item.Translations?.FirstOrDefault(t => t.Key.Equals(language, StringComparison.OrdinalIgnoreCase)).Value;
                return new FeedItem
                {
                    Guid = item.Guid,
                    PubDate = item.PubDate,
                    Link = item.Link,
                    Enclosure = Absolute(item.Enclosure, baseUrl),
                    Thumbnail = Absolute(item.Thumbnail, baseUrl),
                    Title = translation?.Title ?? item.Title,
                    Description = translation?.Description ?? item.Description,
                    OriginalTitle = item.Title,
                    OriginalDescription = item.Description,
                    LanguageCode = language,
                };
            }).ToList();
        }

        private static string Absolute(string address, string baseUrl)
            => Uri.IsWellFormedUriString(address, UriKind.Absolute) ? address : baseUrl + "/" + address;

        /// <summary>
        /// An item of a data file: its original texts, and its titles and descriptions by language.
        /// </summary>
        public class DataItem : FeedItem
        {
            public Dictionary<string, FeedItem> Translations { get; set; }
        }
    }
}
