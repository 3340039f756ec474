// Stand-in for the OAuth part of the maker's cloud services client library (not served by any
// registry). The provider hands on the access token of the token pair it was given; the refresh
// exchange with the sign-in service is not rebuilt (sign-in services get a plain stand-in).
using System;
using System.Threading.Tasks;

namespace ObsaDex.CloudServices.Api.OAuth
{
    public class ObsaDexAccessToken
    {
        public DateTime CreationTime { get; set; }
        public string Scope { get; set; }
        public string AccessToken { get; set; }
        public string TokenType { get; set; }
        public int ExpiresIn { get; set; }
        public string RefreshToken { get; set; }
        public string ObsadexId { get; set; }
        public string EmailAddress { get; set; }
        public string DisplayName { get; set; }
        public string IsActivated { get; set; }
    }

    /// <summary>What the refresh exchange would send to the sign-in service; that exchange is not rebuilt.</summary>
    public class AccessTokenRequestConfig
    {
        public AccessTokenRequestConfig(string clientId, string clientSecret, string stsBaseUrl, Uri redirectUri, string[] scopes)
        {
        }
    }

    public interface IOauth2AccessTokenProvider
    {
        Task<string> GetAccessTokenAsync();
    }

    public class ExistingTokenPairAccessTokenProvider : IOauth2AccessTokenProvider
    {
        private readonly ObsaDexAccessToken _token;

        public ExistingTokenPairAccessTokenProvider(AccessTokenRequestConfig config, ObsaDexAccessToken token)
        {
            _token = token;
        }

        public Task<string> GetAccessTokenAsync()
        {
            return Task.FromResult(_token.AccessToken);
        }
    }
}
