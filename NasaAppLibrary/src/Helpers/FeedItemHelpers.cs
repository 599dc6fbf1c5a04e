/*
 * Lists the local file names of feed items, enclosure then thumbnail for each, so Model can delete
 * cached files outside that list.
 */
using FeederWebApiClient;
using System.Collections.Generic;

namespace NasaAppLibrary.Helpers
{
    public class FeedItemHelpers
    {
        public static List<string> GetFileNames(IEnumerable<FeedItem> feedItems)
        {
            var list = new List<string>();
            foreach (var item in feedItems)
            {
                list.Add(item.EnclosureFileName());
                list.Add(item.ThumbnailFileName());
            }
            return list;
        }
    }
}
