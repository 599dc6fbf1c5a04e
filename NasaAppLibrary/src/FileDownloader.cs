/*
 * Downloads the bytes at a URL through one HttpClient that each instance builds in its constructor
 * and reuses for every call, asking for gzip or deflate decompression when the handler supports
 * it.
 */
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace NasaAppLibrary
{
    public class FileDownloader
    {
        private readonly HttpClientHandler _handler;
        private readonly HttpClient _httpClient;

        public FileDownloader()
        {
            _handler = new HttpClientHandler();
            if (_handler.SupportsAutomaticDecompression)
            {
                _handler.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            }
            _httpClient = new HttpClient(_handler);
        }

        public async Task<byte[]> GetByteArrayAsync(string url)
        {
            // Request errors propagate to the caller; Model.DownloadIfNotExists catches them.
            return await _httpClient.GetByteArrayAsync(url);
        }
    }
}
