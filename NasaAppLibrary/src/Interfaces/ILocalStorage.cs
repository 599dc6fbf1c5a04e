/*
 * Platform storage for the cached feed list and downloaded files; Model loads it when built, saves
 * after each fetch and prunes unlisted files.
 */
using FeederWebApiClient;
using System.Collections.Generic;

namespace NasaAppLibrary.Interfaces
{
    public interface ILocalStorage
    {
        IEnumerable<FeedItem> LoadFeedItems();
        
        void SaveFeedItems(IEnumerable<FeedItem> items);

        void SaveFile(byte[] file, string fileName);

        void DeleteAllFilesNotInList(IEnumerable<string> fileNames);

        bool FileExists(string fileName);
    }
}
