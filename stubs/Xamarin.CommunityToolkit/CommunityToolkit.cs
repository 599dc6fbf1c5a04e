// Stand-in for Xamarin.CommunityToolkit: the localization manager that App initializes, the
// inverted bool converter of the toolkit's XAML namespace, and XCT.Init.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Resources;
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://xamarin.com/schemas/2020/toolkit", "Xamarin.CommunityToolkit.Converters")]

namespace Xamarin.CommunityToolkit.Helpers
{
    public class LocalizationResourceManager : INotifyPropertyChanged
    {
        public static LocalizationResourceManager Current { get; } = new LocalizationResourceManager();

        public event PropertyChangedEventHandler PropertyChanged;

        public CultureInfo CurrentCulture { get; private set; }

        /// <summary>
        /// Takes the device's UI culture and tells the listeners.
        /// </summary>
        public void Init(ResourceManager resource)
        {
            CurrentCulture = CultureInfo.CurrentUICulture;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(null));
        }
    }

    public static class XCT
    {
        public static void Init()
        {
        }
    }
}

namespace Xamarin.CommunityToolkit.Converters
{
    public class InvertedBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !(bool)value;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => !(bool)value;
    }
}
