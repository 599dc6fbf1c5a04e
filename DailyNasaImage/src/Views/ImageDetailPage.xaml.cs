/*
 * Shows the detail page for one image, bound to an ImageDetailViewModel obtained from the app. The
 * constructor builds the toolbar from the view model commands that are non-null and sets up the
 * banner ad, whose IDs depend on the app's feed source and the running platform. Each time the
 * page appears, it shows either the translated or the original title and description labels.
 * Leaving the page stops any speech in progress.
 */
using System;

using DailyAppsCo.Xamarin.Ads;
using DailyNasaImage.ViewModels;
using NasaAppLibrary.Enumerations;
using NasaAppLibrary.Resources;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DailyNasaImage.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImageDetailPage : ContentPage
    {
        private readonly ImageDetailViewModel _viewModel;
        public ImageDetailPage()
        {
            InitializeComponent();
            // Sets the back button text that pages pushed on top of this one show to a single
            // space, so the arrow appears without a caption.
            NavigationPage.SetBackButtonTitle(this, " ");
            Title = AppInfo.Name;
            // On iOS the title is cleared, overriding the app name set just above.
            if (Device.RuntimePlatform.Equals(Device.iOS))
                Title = "";
            // The view model must be in place before SetupMenu runs, because the toolbar reads its
            // commands.
            _viewModel = App.GetViewModel<ImageDetailViewModel>() as ImageDetailViewModel;
            BindingContext = _viewModel;

            SetupMenu();
            SetupAds();
        }

        private void SetupMenu()
        {
            // Each toolbar item is added only when its command exists, so a view model can hide an
            // action by leaving that command null. Items are added in the order share, save, stop,
            // speak.
            if (_viewModel.ShareCommand != null)
            {
                var item = new ToolbarItem();
                // On Android, Secondary places share and save in the overflow menu, while stop and
                // speak keep the default order.
                if (Device.RuntimePlatform.Equals(Device.Android))
                    item.Order = ToolbarItemOrder.Secondary;
                item.Command = _viewModel.ShareCommand;
                item.Text = AppResources.AppBarShareButtonText;
                item.Icon = new FileImageSource { File = "share.png" };
                ToolbarItems.Add(item);
            }

            if (_viewModel.SaveImageCommand != null)
            {
                var item = new ToolbarItem();
                if (Device.RuntimePlatform.Equals(Device.Android))
                    item.Order = ToolbarItemOrder.Secondary;
                item.Command = _viewModel.SaveImageCommand;
                item.Text = AppResources.SavePictureText;
                item.Icon = new FileImageSource { File = "save.png" };
                ToolbarItems.Add(item);
            }

            if (_viewModel.StopSpeakingCommand != null)
            {
                var item = new ToolbarItem();
                item.Command = _viewModel.StopSpeakingCommand;
                item.Text = AppResources.StopButtonText;
                item.Icon = new FileImageSource { File = "stop.png" };
                ToolbarItems.Add(item);
            }

            if (_viewModel.SpeakCommand != null)
            {
                var item = new ToolbarItem();
                item.Command = _viewModel.SpeakCommand;
                item.Text = AppResources.PlayButtonText;
                item.Icon = new FileImageSource { File = "speak.png" };
                ToolbarItems.Add(item);
            }
        }

        private void SetupAds()
        {
            // adUnit is declared in the XAML. It gets an ID for every platform, but only UWP also
            // needs an application ID and a fixed size.
            adUnit.AdUnitId = GetAdUnitId();

            if (Device.RuntimePlatform.Equals(Device.UWP))
            {
                adUnit.ApplicationId = GetApplicationId();
                // UWP gets a fixed 728 by 90 banner.
                adUnit.HeightRequest = 90;
                adUnit.WidthRequest = 728;
            }
        }


        protected override void OnAppearing()
        {
            base.OnAppearing();

            // This runs on every appearance rather than once, so a change to ShowTranslations made
            // while the page was hidden takes effect on return.
            if (_viewModel.ShowTranslations)
            {
                lblTranslatedTitle.IsVisible = true;
                lblTranslatedDescription.IsVisible = true;
                lblOriginalTitle.IsVisible = false;
                lblOriginalDescription.IsVisible = false;
            }
            else
            {
                lblTranslatedTitle.IsVisible = false;
                lblTranslatedDescription.IsVisible = false;
                lblOriginalTitle.IsVisible = true;
                lblOriginalDescription.IsVisible = true;
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // Stops speech started by SpeakCommand so it does not keep playing after navigating
            // away.
            _viewModel.StopSpeakingCommand.Execute(null);
        }

        /// <summary>
        /// Chooses by feed source first, then by platform. DailyNASA returns the same ID on all
        /// three platforms, and any other platform or feed source falls through to an empty string.
        /// </summary>
        private string GetAdUnitId()
        {
            switch (App.FEED_SOURCE)
            {
                case FeedSource.APOD:
                    {
                        if (Device.RuntimePlatform.Equals(Device.UWP))
                            return "UWP_AD_UNIT_ID";
                        if (Device.RuntimePlatform.Equals(Device.Android))
                            return "ANDROID_AD_UNIT_ID";
                        if (Device.RuntimePlatform.Equals(Device.iOS))
                            return "IOS_AD_UNIT_ID";
                        break;
                    }
                case FeedSource.DailyNASA:
                    {
                        if (Device.RuntimePlatform.Equals(Device.UWP))
                            return "DAILY_AD_UNIT_ID";
                        if (Device.RuntimePlatform.Equals(Device.Android))
                            return "DAILY_AD_UNIT_ID";
                        if (Device.RuntimePlatform.Equals(Device.iOS))
                            return "DAILY_AD_UNIT_ID";
                        break;
                    }
            }

            return string.Empty;
        }

        /// <summary>
        /// Depends only on the feed source, since it is called only from the UWP branch of
        /// SetupAds.
        /// </summary>
        private string GetApplicationId()
        {
            switch (App.FEED_SOURCE)
            {
                case FeedSource.APOD:
                    {
                        return "UWP_APPLICATION_ID";
                    }
                case FeedSource.DailyNASA:
                    {
                        return "DAILY_UWP_APPLICATION_ID";
                    }
            }

            return string.Empty;
        }
    }
}
