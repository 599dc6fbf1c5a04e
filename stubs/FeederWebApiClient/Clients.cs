// Stand-in for the feed service's client package FeederWebApiClient: the two clients that the app
// calls. They request BaseUrl, the feed address that App computes, at the scheme, host and port of
// the setting FEEDER_BASE_URL (default http://127.0.0.1:5080), over real HTTP and JSON.
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace FeederWebApiClient
{
    public interface IFeedItemsClient
    {
        Task<ICollection<FeedItem>> GetAsync();
    }

    public interface ILatestGuidClient
    {
        Task<Guid> GetAsync();
    }

    public abstract class FeederClient
    {
        private readonly HttpClient _httpClient;

        protected FeederClient(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        /// <summary>
        /// The feed address of a provider in a language, such as ".../provider/3/language/EN".
        /// </summary>
        public string BaseUrl { get; set; }

        protected async Task<T> GetAsync<T>(string path)
        {
            var server = new Uri(Environment.GetEnvironmentVariable("FEEDER_BASE_URL") ?? "http://127.0.0.1:5080");
            var json = await _httpClient.GetStringAsync(new Uri(server, new Uri(BaseUrl + path).PathAndQuery)).ConfigureAwait(false);
            return JsonConvert.DeserializeObject<T>(json);
        }
    }

    public class FeedItemsClient : FeederClient, IFeedItemsClient
    {
        public FeedItemsClient(HttpClient httpClient) : base(httpClient) { }

        public Task<ICollection<FeedItem>> GetAsync() => GetAsync<ICollection<FeedItem>>("");
    }

    public class LatestGuidClient : FeederClient, ILatestGuidClient
    {
        public LatestGuidClient(HttpClient httpClient) : base(httpClient) { }

        public Task<Guid> GetAsync() => GetAsync<Guid>("/latestguid");
    }
}
