/*
 * Holds one environment's OAuth client credentials, scope and endpoint URLs. The constructor sets
 * the credentials and scope, and the URL properties stay null until SetBaseUrls and SetRedirectUrl
 * are called. Every server factory calls both before returning the configuration. The property
 * setters are private, so values change only through the constructor and these two methods.
 */
namespace SnagitCommonDotNet.CloudUploader
{
    public class ServerConfiguration : IServerConfig
    {
        public ServerConfiguration(string clientId, string clientSecret, string scope)
        {
            ClientId = clientId;
            ClientSecret = clientSecret;
            Scope = scope;
        }

        public string ClientId { get; private set; }
        public string ClientSecret { get; private set; }
        public string Scope { get; private set; }
        public string ApiBaseUrl { get; private set; }
        public string StsBaseUrl { get; private set; }
        public string StorageBaseUrl { get; private set; }
        public string RedirectUrl { get; private set; }
        public string MetadataBaseUrl { get; private set; }


        /// <summary>
        /// Parameters arrive as API, STS, storage, metadata; the assignments run in a different
        /// order, but each value lands in its matching property.
        /// </summary>
        public void SetBaseUrls( string apiBaseUrl, string stsBaseUrl, string storageBaseUrl, string metadataBaseUrl )
        {
            StsBaseUrl = stsBaseUrl;
            StorageBaseUrl = storageBaseUrl;
            ApiBaseUrl = apiBaseUrl;
            MetadataBaseUrl = metadataBaseUrl;
        }

        public void SetRedirectUrl(string redirectUrl)
        {
            RedirectUrl = redirectUrl;
        }
    }
}
