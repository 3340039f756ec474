// Stand-in for the maker's cloud services client library, ObsaDex.CloudServices.Api (not served by
// any registry): the scope, the API settings and the HTTP plumbing the clients share. The clients
// do their work over HTTP against the base URLs they are given; the environment variable
// OBSADEX_CLOUD_URL, when set, points every base URL at that address instead (for instance the
// CloudStandInServer on this machine), keeping the original host as the first path segment.
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using ObsaDex.CloudServices.Api.Apis.Upload;
using ObsaDex.CloudServices.Api.OAuth;

namespace ObsaDex.CloudServices.Api
{
    public static class ApiScopes
    {
        public const string StsDefaultScope = "cloud.api";
    }

    public class ApiConfig
    {
        public ApiConfig(string baseUrl)
        {
            BaseUrl = baseUrl;
        }

        public string BaseUrl { get; }
    }

    internal static class CloudHttp
    {
        public const string UrlVariable = "OBSADEX_CLOUD_URL";
        static readonly HttpClient Client = new HttpClient();

        /// <summary>The base URL joined with the path, moved to OBSADEX_CLOUD_URL when that is set.</summary>
        public static Uri Url(string baseUrl, string path)
        {
            var target = new Uri(baseUrl);
            var redirect = Environment.GetEnvironmentVariable(UrlVariable);
            var root = string.IsNullOrEmpty(redirect)
                ? target.GetLeftPart(UriPartial.Path)
                : redirect.TrimEnd('/') + "/" + target.Host + target.AbsolutePath;
            return new Uri(root.TrimEnd('/') + "/" + path);
        }

        /// <summary>Sends with the provider's bearer token and reads the JSON answer; a failure status throws.</summary>
        public static async Task<T> SendAsync<T>(IOauth2AccessTokenProvider tokens, HttpMethod method, Uri url,
            HttpContent content, CancellationToken cancellationToken = default)
        {
            var request = new HttpRequestMessage(method, url) { Content = content };
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", await tokens.GetAccessTokenAsync().ConfigureAwait(false));
            using (var response = await Client.SendAsync(request, cancellationToken).ConfigureAwait(false))
            {
                var body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (!response.IsSuccessStatusCode)
                    throw new UploadFailedException($"{method} {url} answered {(int)response.StatusCode} {response.ReasonPhrase}: {body}");
                return JsonConvert.DeserializeObject<T>(body);
            }
        }

        public static StringContent Json(object value)
        {
            return new StringContent(JsonConvert.SerializeObject(value), System.Text.Encoding.UTF8, "application/json");
        }
    }
}
