/*
 * Starts the Android app. It initializes the current-activity plugin, Essentials and Forms with
 * this activity, then loads the shared App with the Android media library and licenses added to
 * its services. Last, it starts the background content service.
 */
using Android.App;
using Android.Content;
using Android.OS;
using DailyNasaImage.Droid.Implementations;
using DailyNasaImage.Droid.Services;
using Microsoft.Extensions.DependencyInjection;
using NasaAppLibrary.Interfaces;
using Plugin.CurrentActivity;

namespace DailyNasaImage.Droid
{
    [Activity(Label = "Daily NASA Image", MainLauncher = true)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // These Init calls come before LoadApplication, because Forms needs its platform
            // services in place before any page is built.
            CrossCurrentActivity.Current.Init(this, savedInstanceState);
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);
            LoadApplication(new App(services =>
            {
                // Both are singletons, so every request for either interface gets one shared
                // instance for the life of the app.
                services.AddSingleton<IMediaLibrary, MediaLibrary>();
                services.AddSingleton<IProductLicenses, ProductLicenses>();
            }));

            // Keeps the cached items fresh in the background.
            StartService(new Intent(this, typeof(ContentUpdateService)));
        }
    }
}
