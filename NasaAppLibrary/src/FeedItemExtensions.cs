using FeederWebApiClient;
using System;

namespace NasaAppLibrary
{
    public static class FeedItemExtensions
    {
        public static string PubDateString(this FeedItem feedItem)
        {
            return feedItem.PubDate.ToString("D");
        }

        public static string EnclosureFileName(this FeedItem feedItem)
        {
            try
            {
                // Keeps the text after the last slash ahead of any "?", so "a/b/pic.jpg?x=1/2"
                // becomes "pic.jpg?x=1/2" before the query string is cut.
                var fileName = feedItem.Enclosure.Substring(feedItem.Enclosure.Split('?')[0].LastIndexOf("/") + 1);
                var qPos = fileName.IndexOf("?");
                // A "?" at position 0 is not cut, which would leave an empty file name.
                if (qPos > 0)
                {
                    fileName = fileName.Substring(0, qPos);
                }
                return fileName;
            }
            catch (Exception)
            {
                // A null Enclosure falls through to here, so callers get an empty name rather than
                // an exception.
                return String.Empty;
            }
        }

        public static string ThumbnailFileName(this FeedItem feedItem)
        {
            try
            {
                var fileName = feedItem.Thumbnail.Substring(feedItem.Thumbnail.Split('?')[0].LastIndexOf("/") + 1);
                var qPos = fileName.IndexOf("?");
                if (qPos > 0)
                {
                    fileName = fileName.Substring(0, qPos);
                }
                // The "tn_" prefix stops a thumbnail from overwriting the full-size image when
                // both URLs end in the same file name.
                return $"tn_{fileName}";
            }
            catch (Exception)
            {
                return String.Empty;
            }
        }

        public static bool IsImage(this FeedItem feedItem)
        {
            // This is a substring match on the whole URL, so "jpg" anywhere in a path or query
            // also counts as an image; a missing URL is not an image.
            var enclosure = (feedItem.Enclosure ?? String.Empty).ToUpper();
            return enclosure.Contains("JPG") ||
                    enclosure.Contains("JPEG") ||
                    enclosure.Contains("PNG") ||
                    enclosure.Contains("GIF");
        }

        public static bool IsVideo(this FeedItem feedItem)
        {
            return (feedItem.Enclosure ?? String.Empty).ToUpper().Contains("YOUTUBE");
        }
    }
}
