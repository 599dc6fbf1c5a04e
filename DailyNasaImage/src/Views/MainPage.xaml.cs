/*
 * Main screen that shows image entries in one of two list views, one in the original language and
 * one translated, and opens a detail page when an entry is selected or tapped. The constructor
 * builds the About and Settings toolbar items and binds the page to a shared MainViewModel. Each
 * time the page appears it awaits the view model's refresh, then shows exactly one list based on
 * the ShowTranslations flag.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DailyAppsCo.Xamarin.Ads;
using NasaAppLibrary.Resources;
using NasaAppLibrary.MVVM;

namespace DailyNasaImage.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : ContentPage
    {
        MainViewModel _viewModel;

        public MainPage()
        {
            InitializeComponent();

            // Blank label so pages pushed from here show no text beside the iOS back arrow.
            NavigationPage.SetBackButtonTitle(this, " ");
            Title = Xamarin.Essentials.AppInfo.Name;

            SetupToolBar();
            // Both list views bind to this instance, and OnAppearing awaits its Refresh, so the
            // lookup must yield a MainViewModel and not null.
            _viewModel = App.GetViewModel<MainViewModel>() as MainViewModel;
            BindingContext = _viewModel;
            listViewOriginalLanguage.ItemSelected += ListViews_ItemSelected;
            listViewTranslated.ItemSelected += ListViews_ItemSelected;
        }

        /// <summary>
        /// Pushes a new ImageDetailPage with no argument, so the selected item is not passed
        /// through this handler.
        /// </summary>
        private void ListViews_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            Navigation.PushAsync(new ImageDetailPage());
        }

        void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            Navigation.PushAsync(new ImageDetailPage());
        }

        private void SetupToolBar()
        {
            // On iOS both items sit in the bar as icons; elsewhere they go to the secondary
            // overflow menu as text only.
            var isIos = Xamarin.Forms.Device.RuntimePlatform.Equals(Device.iOS);

            var about = new ToolbarItem
            {
                Order = isIos ? ToolbarItemOrder.Primary : ToolbarItemOrder.Secondary,
                Text = AppResources.AppBarAboutMenuText,
                Icon = isIos ? "about.png" : null
            };

            about.Clicked += AboutItem_Clicked;

            ToolbarItems.Add(about);

            var settings = new ToolbarItem
            {
                Order = isIos ? ToolbarItemOrder.Primary : ToolbarItemOrder.Secondary,
                Text = AppResources.AppBarOptionsMenuText,
                Icon = isIos ? "settings.png" : null
            };

            settings.Clicked += SettingsItem_Clicked;

            ToolbarItems.Add(settings);
        }

        private void SettingsItem_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new SettingsPage());
        }

        private void AboutItem_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new AboutPage());
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();
            // The awaited refresh completes before ShowTranslations is read, so the list chosen
            // below reflects the refreshed settings.
            await _viewModel.Refresh();
            if (_viewModel.ShowTranslations)
            {
                listViewTranslated.IsVisible = true;
                listViewOriginalLanguage.IsVisible = false;
            }
            else
            {
                listViewTranslated.IsVisible = false;
                listViewOriginalLanguage.IsVisible = true;
            }
        }
    }
}
