/*
 * Shows the about page, titled from the app's resources, with the name and version string that the
 * platform reports for the installed app.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using NasaAppLibrary.Resources;

namespace DailyNasaImage.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutPage : ContentPage
    {
        public AboutPage()
        {
            InitializeComponent();

            Title = AppResources.AppBarAboutMenuText;
            lblName.Text = AppInfo.Name;
            lblVersion.Text = AppInfo.VersionString;
        }
    }
}
