using FeederWebApiClient;
using NasaAppLibrary;
using NasaAppLibrary.Interfaces;
using PCLStorage;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace DailyNasaImage.Implementations
{
    /// <summary>
    /// Persistance for Handheld platforms
    /// </summary>
    public class LocalStorage : ILocalStorage
    {
        /// <summary>
        /// Gets the FeedItem collection
        /// </summary>
        /// <returns>Collection</returns>
        public IEnumerable<FeedItem> LoadFeedItems()
        {
            IEnumerable<FeedItem> items = new List<FeedItem>();

            // v6.2.0 - changed file name
            Task<IFile> fileTask = FileSystem.Current.LocalStorage.GetFileAsync(AppConstants.XML_FILE_NAME);
            // Blocks on the async call; the file is expected to exist, otherwise the awaited task
            // faults and the exception propagates to the caller.
            fileTask.Wait();

            Task<string> fileStringTask = fileTask.Result.ReadAllTextAsync();
            fileStringTask.Wait();

            XmlSerializer xmlSerializer = new XmlSerializer(typeof(List<FeedItem>));
            using (StringReader textReader = new StringReader(fileStringTask.Result))
            {
                // The cast matches SaveFeedItems, which always serializes a List<FeedItem>.
                items = (List<FeedItem>)xmlSerializer.Deserialize(textReader);
            }

            return items;
        }

        /// <summary>
        /// Save the items to storage
        /// </summary>
        /// <param name="items">FeedItem collections</param>
        public void SaveFeedItems(IEnumerable<FeedItem> items)
        {
            string destXML = string.Empty;

            XmlSerializer xmlSerializer = new XmlSerializer(typeof(List<FeedItem>));
            using (StringWriter textWriter = new StringWriter())
            {
                // ToList makes the runtime type List<FeedItem>, matching the serializer's declared
                // type.
                xmlSerializer.Serialize(textWriter, items.ToList());
                destXML = textWriter.ToString();
            }

            // v6.2.0 - changed file name
            Task<IFile> fileTask = FileSystem.Current.LocalStorage.CreateFileAsync(AppConstants.XML_FILE_NAME, CreationCollisionOption.ReplaceExisting);
            fileTask.Wait();

            fileTask.Result.WriteAllTextAsync(destXML).Wait();
        }

        /// <summary>
        /// Save an image file to Application Default Storage
        /// </summary>
        /// <param name="file">Image data</param>
        /// <param name="fileName">File name</param>
        public void SaveFile(byte[] file, string fileName)
        {
            Task<IFile> fileTask = FileSystem.Current.LocalStorage.CreateFileAsync(fileName, CreationCollisionOption.ReplaceExisting);
            fileTask.Wait();

            Task<Stream> writerTask = fileTask.Result.OpenAsync(PCLStorage.FileAccess.ReadAndWrite);
            writerTask.Wait();

            using (Stream writer = writerTask.Result)
            {
                // ReplaceExisting leaves the file empty, so the written bytes are the whole
                // content.
                writer.Write(file, 0, file.Length);
            }
        }

        /// <summary>
        /// Checks if file in path/filename exits
        /// </summary>
        /// <param name="fileName">File name to check</param>
        /// <returns>True if the file exits</returns>
        public bool FileExists(string fileName)
        {
            // Runs on the thread pool so blocking on the result cannot wait on the calling
            // context.
            ExistenceCheckResult exists = Task.Run(() => FileSystem.Current.LocalStorage.CheckExistsAsync(fileName)).Result;
            return exists == ExistenceCheckResult.FileExists;
        }

        /// <summary>
        /// Deletes image files that are not in the given list
        /// </summary>
        /// <param name="fileNames">Collection of file names to keep</param>
        public void DeleteAllFilesNotInList(IEnumerable<string> fileNames)
        {
            Task<IList<IFile>> filesTask = FileSystem.Current.LocalStorage.GetFilesAsync();
            filesTask.Wait();

            foreach (IFile file in filesTask.Result)
            {
                // Only image extensions are candidates, compared case-insensitively, so the feed
                // XML is never removed here.
                if (file.Name.ToUpper().EndsWith(".JPG") ||
                    file.Name.ToUpper().EndsWith(".JPEG") ||
                    file.Name.ToUpper().EndsWith(".PNG"))
                {
                    // Comparison against the keep list is exact and case-sensitive.
                    if (!fileNames.Contains(file.Name))
                    {
                        // Not awaited; deletion may still be in progress when this method returns.
                        file.DeleteAsync();
                    }
                }
            }
        }
    }
}
