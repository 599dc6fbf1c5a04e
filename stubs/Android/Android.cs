// Stand-in for Android (Mono.Android) and Plugin.CurrentActivity, as far as the Android head calls
// them: the activity and service lifecycle that the device drives, intents, broadcasts that it
// prints, the external storage under DEVICE_STORAGE, and the UI thread's message loop.
using System;
using System.Collections.Concurrent;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;

namespace Android.App
{
    public class Activity : Context
    {
        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        /// <summary>
        /// The launch as the device performs it: create, then start.
        /// </summary>
        internal void PerformLaunch()
        {
            OnCreate(null);
            OnStart();
        }
    }

    public abstract class Service : Context
    {
        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
            => StartCommandResult.Sticky;

        public abstract IBinder OnBind(Intent intent);
    }

    public enum StartCommandResult { Sticky = 1, NotSticky = 2, RedeliverIntent = 3 }

    [Flags]
    public enum StartCommandFlags { Redelivery = 1, Retry = 2 }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public bool Exported { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }
    }
}

namespace Android.Content
{
    public class Context
    {
        /// <summary>
        /// Creates the service and hands it the intent on the UI thread, as Android does.
        /// </summary>
        public void StartService(Intent service)
        {
            Console.WriteLine("service: " + service.Component.FullName);
            var started = (Service)Activator.CreateInstance(service.Component);
            Looper.MainLooper.Post(() => started.OnStartCommand(service, 0, 1));
        }

        public void SendBroadcast(Intent intent)
        {
            Console.WriteLine($"broadcast: {intent.Action} {intent.Data}");
        }
    }

    public class Intent
    {
        public const string ActionMediaScannerScanFile = "android.intent.action.MEDIA_SCANNER_SCAN_FILE";

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        public string Action { get; }
        public Type Component { get; }
        public Android.Net.Uri Data { get; private set; }

        public Intent SetData(Android.Net.Uri data)
        {
            Data = data;
            return this;
        }
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }

    public interface IBinder
    {
    }

    public class Binder : IBinder
    {
    }

    public static class Environment
    {
        public const string DirectoryDcim = "DCIM";

        /// <summary>
        /// The device's storage, the setting DEVICE_STORAGE, read on each use.
        /// </summary>
        public static Java.IO.File DataDirectory
            => new Java.IO.File(System.IO.Directory.CreateDirectory(System.Environment.GetEnvironmentVariable("DEVICE_STORAGE")
                ?? System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "AndroidDevice")).FullName);

        /// <summary>
        /// A folder of the device's external storage, which is the device's storage here.
        /// </summary>
        public static Java.IO.File GetExternalStoragePublicDirectory(string type)
            => new Java.IO.File(System.IO.Directory.CreateDirectory(System.IO.Path.Combine(DataDirectory.AbsolutePath, type)).FullName);
    }

    /// <summary>
    /// The UI thread's message loop. It counts the messages queued or running and the async void
    /// work started on it, so the device can tell when the UI is idle.
    /// </summary>
    public sealed class Looper : SynchronizationContext
    {
        private readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
        private int _messages;
        private int _operations;

        internal Looper()
        {
            MainLooper = this;
            Thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            Thread.Start();
        }

        public static Looper MainLooper { get; private set; }

        public Thread Thread { get; }

        private void Loop()
        {
            SetSynchronizationContext(this);
            foreach (var action in _queue.GetConsumingEnumerable())
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                }
                Count(ref _messages, -1);
            }
        }

        public void Post(Action action)
        {
            Count(ref _messages, 1);
            _queue.Add(action);
        }

        public override void Post(SendOrPostCallback d, object state) => Post(() => d(state));

        public override SynchronizationContext CreateCopy() => this;

        public override void OperationStarted() => Count(ref _operations, 1);

        public override void OperationCompleted() => Count(ref _operations, -1);

        private void Count(ref int counter, int change)
        {
            lock (_queue)
            {
                counter += change;
                Monitor.PulseAll(_queue);
            }
        }

        /// <summary>
        /// Waits until no message is queued or running, and no async void work is running unless
        /// the device is busy with work that the UI does not wait for, such as speech.
        /// </summary>
        internal void WaitIdle(Func<bool> deviceBusy)
        {
            lock (_queue)
                while (_messages > 0 || (_operations > 0 && !deviceBusy()))
                    Monitor.Wait(_queue, 20);
        }

        internal void Quit() => _queue.CompleteAdding();
    }
}

namespace Android.Net
{
    public class Uri
    {
        private readonly string _uri;

        private Uri(string uri)
        {
            _uri = uri;
        }

        public static Uri FromFile(Java.IO.File file) => new Uri("file://" + file.AbsolutePath);

        public override string ToString() => _uri;
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        /// <summary>
        /// The app's resource ids are those of its own Resource class: none come from libraries.
        /// </summary>
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Java.IO
{
    public class File
    {
        public File(string path)
        {
            AbsolutePath = System.IO.Path.GetFullPath(path);
        }

        public string AbsolutePath { get; }
    }
}

namespace Plugin.CurrentActivity
{
    public class CrossCurrentActivity
    {
        public static CrossCurrentActivity Current { get; } = new CrossCurrentActivity();

        public Activity Activity { get; private set; }

        public void Init(Activity activity, Bundle bundle)
        {
            Activity = activity;
        }
    }
}
