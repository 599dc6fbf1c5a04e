// Stand-in for the feed service's client package FeederWebApiClient: one item of a provider's
// feed, as the service sends it in JSON and as the app caches it with XmlSerializer.
using System;

namespace FeederWebApiClient
{
    public class FeedItem
    {
        public string Guid { get; set; }
        public DateTimeOffset PubDate { get; set; }
        public string Link { get; set; }
        public string Enclosure { get; set; }
        public string Thumbnail { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string OriginalTitle { get; set; }
        public string OriginalDescription { get; set; }
        public string LanguageCode { get; set; }
    }
}
