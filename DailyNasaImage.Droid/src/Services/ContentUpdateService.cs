/*
 * Non-exported Android service that asks the dependency-injected Model to refresh the latest item
 * and then all items on each start command. It returns Sticky so the system may recreate it after
 * it is killed. Binding hands out a binder that only returns this service instance.
 */
using Android.App;
using Android.Content;
using Android.OS;
using DailyNasaImage.Droid;
using Microsoft.Extensions.DependencyInjection;
using NasaAppLibrary.MVVM;
using System;


namespace DailyNasaImage.Droid.Services
{
    [Service(Exported = false)]
    [IntentFilter(new String[] { "DailyNasaImage.Droid.DatabaseUpdateService" })]
    public class ContentUpdateService : Service
    {        
        private ContentUpdateServiceBinder _binder;
        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            UpdateContent();
            return StartCommandResult.Sticky;
        }

        // Fire-and-forget: OnStartCommand returns at the first await, and RefreshAll starts only
        // after RefreshLatest completes.
        private async void UpdateContent()
        {
            var model = App.ServiceProvider.GetService<Model>();
            await model.RefreshLatest();
            await model.RefreshAll();            
        }

        // Each bind creates a new binder, replacing the one held in _binder.
        public override IBinder OnBind(Intent intent)
        {
            // Return the communication channel to the service.
            _binder = new ContentUpdateServiceBinder(this);
            return _binder;           
        }
    }
    public class ContentUpdateServiceBinder : Binder
    {
        private readonly ContentUpdateService _service;
        public ContentUpdateServiceBinder(ContentUpdateService service)
        {
            _service = service;
        }
        public ContentUpdateService GetContentUpdateService()
        {
            return _service;
        }
    }
}
