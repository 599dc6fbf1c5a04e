/*
 * Maps a bound file name to the full path of that file in the app's PCLStorage local folder;
 * converting back is not supported.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using PCLStorage;
using Xamarin.Forms;

namespace DailyNasaImage.Converters
{
    /// <summary>
    /// Converter to translate image file name to fully qualified image path.
    /// </summary>
    public class StringToFilePathConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                string fileName = (string)value;

                Task<IFile> fileTask = FileSystem.Current.LocalStorage.GetFileAsync(fileName);
                // Wait blocks the calling thread because Convert must return synchronously; a
                // missing file faults the task, and the exception lands in the catch, which
                // returns null.
                fileTask.Wait();

                return fileTask.Result.Path;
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
