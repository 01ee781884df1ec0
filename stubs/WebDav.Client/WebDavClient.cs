// Stand-in for the WebDav.Client package (not served by any registry here): the members that
// Mirolor.Sipp's SippWebDavClient calls, doing PUT, GET and DELETE over HttpClient with the
// given credentials.
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace WebDav
{
    public class WebDavClientParams
    {
        public Uri BaseAddress { get; set; }
        public ICredentials Credentials { get; set; }
        public TimeSpan? Timeout { get; set; }
    }

    public class WebDavResponse
    {
        public WebDavResponse(int statusCode) => StatusCode = statusCode;
        public int StatusCode { get; }
        public bool IsSuccessful => StatusCode >= 200 && StatusCode <= 299;
    }

    public class WebDavStreamResponse : WebDavResponse, IDisposable
    {
        private readonly HttpResponseMessage response;

        public WebDavStreamResponse(HttpResponseMessage response, Stream stream) : base((int)response.StatusCode)
        {
            this.response = response;
            Stream = stream;
        }

        public Stream Stream { get; }

        public void Dispose() => response.Dispose();
    }

    public interface IWebDavClient
    {
        Task<WebDavResponse> PutFile(string requestUri, Stream stream);
        Task<WebDavStreamResponse> GetRawFile(string requestUri);
        Task<WebDavResponse> Delete(string requestUri);
    }

    public class WebDavClient : IWebDavClient
    {
        private readonly HttpClient http;

        public WebDavClient(WebDavClientParams clientParams)
        {
            http = new HttpClient(new HttpClientHandler { Credentials = clientParams.Credentials, PreAuthenticate = true })
            {
                BaseAddress = clientParams.BaseAddress,
            };
            if (clientParams.Timeout.HasValue) http.Timeout = clientParams.Timeout.Value;
        }

        public async Task<WebDavResponse> PutFile(string requestUri, Stream stream)
        {
            using (var response = await http.PutAsync(requestUri, new StreamContent(stream)).ConfigureAwait(false))
            {
                return new WebDavResponse((int)response.StatusCode);
            }
        }

        public async Task<WebDavStreamResponse> GetRawFile(string requestUri)
        {
            var response = await http.GetAsync(requestUri, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false);
            return new WebDavStreamResponse(response, await response.Content.ReadAsStreamAsync().ConfigureAwait(false));
        }

        public async Task<WebDavResponse> Delete(string requestUri)
        {
            using (var response = await http.DeleteAsync(requestUri).ConfigureAwait(false))
            {
                return new WebDavResponse((int)response.StatusCode);
            }
        }
    }
}
