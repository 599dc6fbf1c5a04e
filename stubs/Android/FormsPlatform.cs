// Stand-in for Xamarin.Forms' Android platform (Xamarin.Forms.Platform.Android): Forms.Init, and the
// activity that loads the Forms application and sends it the lifecycle and navigation events that
// the platform's renderers send. Nothing is rendered: the device prints the pages instead.
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static void Init(Context activity, Bundle bundle)
        {
            Device.PlatformServices = new AndroidPlatformServices();
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
        }

        private class SystemResourcesProvider : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        /// <summary>
        /// Main-thread calls go to the device's UI thread; what the app never calls is not supported.
        /// </summary>
        private class AndroidPlatformServices : IPlatformServices
        {
            public bool IsInvokeRequired => Thread.CurrentThread != Looper.MainLooper.Thread;

            public string RuntimePlatform => Device.Android;

            public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;

            public void BeginInvokeOnMainThread(Action action) => Looper.MainLooper.Post(action);

            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

            /// <summary>
            /// Android's text sizes in scaled pixels.
            /// </summary>
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                switch (size)
                {
                    case NamedSize.Micro: return 10;
                    case NamedSize.Small: return 14;
                    case NamedSize.Medium: return 17;
                    case NamedSize.Large: return 22;
                    default: return 14;
                }
            }

            public Color GetNamedColor(string name) => Color.Default;

            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();

            public Ticker CreateTicker() => throw new NotSupportedException();

            public string GetHash(string input) => throw new NotSupportedException();

            /// <summary>
            /// MD5 hashing throws in this stub, unlike Xamarin.Forms, which returns the hash of the
            /// input.
            /// </summary>
            public string GetMD5Hash(string input) => throw new NotSupportedException();

            /// <summary>
            /// This throws here, unlike Xamarin.Forms, which downloads the URI's content, so image
            /// sources given by address can't load through Forms' own loader.
            /// </summary>
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();

            /// <summary>
            /// Forms' image cache, a folder of the app's storage.
            /// </summary>
            public IIsolatedStorageFile GetUserStoreForApplication()
                => new IsolatedStorageFile(global::Android.OS.Environment.GetExternalStoragePublicDirectory("cache").AbsolutePath);

            /// <summary>
            /// Device.OpenUri throws in this stub, unlike Xamarin.Forms, which opens the URI with
            /// an Android view intent.
            /// </summary>
            public void OpenUriAction(Uri uri) => throw new NotSupportedException();

            /// <summary>
            /// Device.StartTimer throws in this stub, unlike Xamarin.Forms, which runs the callback
            /// on the main thread after each interval until it returns false.
            /// </summary>
            public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();

            public void QuitApplication() => throw new NotSupportedException();
        }

        private class IsolatedStorageFile : IIsolatedStorageFile
        {
            private readonly string _root;

            public IsolatedStorageFile(string root)
            {
                _root = root;
            }

            public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Path.Combine(_root, path)));

            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Path.Combine(_root, path)));

            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Path.Combine(_root, path)));

            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult<DateTimeOffset>(File.GetLastWriteTimeUtc(Path.Combine(_root, path)));

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
                => Task.FromResult<Stream>(new FileStream(Path.Combine(_root, path), mode, access, share));
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        private Application _application;

        /// <summary>
        /// Pages appear and disappear as the navigation pushes and pops them.
        /// </summary>
        protected void LoadApplication(Application application)
        {
            _application = application;
            if (application.MainPage is NavigationPage navigation)
            {
                navigation.Pushed += (_, e) =>
                {
                    var stack = navigation.Navigation.NavigationStack;
                    stack[stack.Count - 2].SendDisappearing();
                    e.Page.SendAppearing();
                };
                navigation.Popped += (_, e) =>
                {
                    e.Page.SendDisappearing();
                    navigation.CurrentPage.SendAppearing();
                };
            }
        }

        protected override void OnStart()
        {
            base.OnStart();
            _application.SendStart();
            _application.MainPage.SendAppearing();
        }
    }
}
