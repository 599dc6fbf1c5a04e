// Stand-in for Xamarin.Essentials, whose netstandard build throws for these: they belong to the
// device. Preferences are kept in a file under DEVICE_STORAGE; AppInfo holds what the device hands
// over from the app's manifest; speech, sharing and opening print what the device would say or show.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        private static string FilePath => Path.Combine(Android.OS.Environment.DataDirectory.AbsolutePath, "preferences");

        private static Dictionary<string, string> Load()
            => File.Exists(FilePath) ? File.ReadAllLines(FilePath).Select(l => l.Split(new[] { '=' }, 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();

        public static string Get(string key, string defaultValue) => Load().TryGetValue(key, out var value) ? value : defaultValue;

        public static bool Get(string key, bool defaultValue) => bool.Parse(Get(key, defaultValue.ToString()));

        public static void Set(string key, string value)
        {
            var values = Load();
            values[key] = value;
            File.WriteAllLines(FilePath, values.Select(p => p.Key + "=" + p.Value));
        }

        public static void Set(string key, bool value) => Set(key, value.ToString());
    }

    public static class AppInfo
    {
        public static string Name { get; internal set; }
        public static string PackageName { get; internal set; }
        public static string VersionString { get; internal set; }
    }

    public static class TextToSpeech
    {
        private static int _speaking;

        /// <summary>
        /// Utterances still being spoken: the device does not wait for them.
        /// </summary>
        internal static int Speaking => _speaking;

        /// <summary>
        /// Speaks at about three words a second, ending when done or cancelled.
        /// </summary>
        public static async Task SpeakAsync(string text, CancellationToken cancelToken = default)
        {
            Console.WriteLine("speak: " + text);
            Interlocked.Increment(ref _speaking);
            try
            {
                await Task.Delay(300 * (text ?? "").Split(' ').Length, cancelToken);
            }
            catch (OperationCanceledException)
            {
                Console.WriteLine("speak: stopped");
            }
            finally
            {
                Interlocked.Decrement(ref _speaking);
            }
        }
    }

    public class ShareTextRequest
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public string Uri { get; set; }
    }

    public static class Share
    {
        public static Task RequestAsync(ShareTextRequest request)
        {
            Console.WriteLine($"share: {request.Title} | {request.Text} | {request.Uri}");
            return Task.CompletedTask;
        }
    }

    public static class Launcher
    {
        public static Task OpenAsync(string uri)
        {
            Console.WriteLine("open: " + uri);
            return Task.CompletedTask;
        }
    }

    public static class Platform
    {
        /// <summary>
        /// Nothing here needs the activity: the device prints instead of showing its own screens.
        /// </summary>
        public static void Init(Android.App.Activity activity, Android.OS.Bundle bundle)
        {
        }
    }

    /// <summary>
    /// The device's runtime permissions; the app asks for none at run time.
    /// </summary>
    public static class Permissions
    {
    }
}
