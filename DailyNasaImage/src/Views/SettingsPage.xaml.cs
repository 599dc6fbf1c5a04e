using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using NasaAppLibrary.Resources;
using NasaAppLibrary.MVVM;

namespace DailyNasaImage.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage : ContentPage
    {
        public SettingsPage()
        {
            InitializeComponent();

            Title = AppResources.AppBarOptionsMenuText;
            // The switches write straight to the stored preferences through the view model.
            BindingContext = App.GetViewModel<SettingsViewModel>();
        }
    }
}
