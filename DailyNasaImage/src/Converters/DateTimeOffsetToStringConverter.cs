/*
 * Formats a bound DateTimeOffset as a long date string for display in Xamarin.Forms bindings;
 * converting back is not supported.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace DailyNasaImage.Converters
{
    /// <summary>
    /// Converts a DateTimeOffset to a date string.
    /// </summary>
    public class DateTimeOffsetToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // A null or non-DateTimeOffset value makes this cast throw, and the catch then
                // returns null so the binding shows nothing.
                DateTimeOffset offset = (DateTimeOffset)value;
                return offset.ToString("D");
            }
            catch (Exception)
            {
                // nop.
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
