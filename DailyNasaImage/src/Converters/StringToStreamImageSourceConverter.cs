using NasaAppLibrary;
using PCLStorage;
using System;
using System.Threading.Tasks;
using System.Globalization;
using Xamarin.Forms;
using FeederWebApiClient;

namespace DailyNasaImage.Converters
{
    /// <summary>
    /// Converter to translate image file name to Stream image source.
    /// </summary>
    public class StringToStreamImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Fires for each new image!
            try
            {
                // Runs for every new image, blocking the UI thread until the file is found.
                string fileName = (string)value;

                Task<IFile> fileTask = FileSystem.Current.LocalStorage.GetFileAsync(fileName);
                fileTask.Wait();

                // The file is opened anew each time the image loads the source, and the image
                // disposes that stream; a source never loaded opens nothing.
                return ImageSource.FromStream(() =>
                {
                    Task<System.IO.Stream> streamTask = fileTask.Result.OpenAsync(PCLStorage.FileAccess.Read);
                    streamTask.Wait();

                    return streamTask.Result;
                });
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
