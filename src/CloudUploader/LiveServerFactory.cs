/*
 * Builds the live server configuration in the same way as the other factories: a fresh
 * ServerConfiguration on every call, carrying fixed credentials, the default STS scope, four base
 * URLs and the redirect URL. WebAppUploader uses it for Live and falls back to it for any other
 * unmatched ServerType.
 */
using ObsaDex.CloudServices.Api;

namespace SnagitCommonDotNet.CloudUploader
{
    class LiveServerFactory : IServerFactory
    {
        const string ClientId = "YOUR_CLIENT_ID";
        const string ClientSecret = "YOUR_CLIENT_SECRET";
        readonly string _scope;
        const string ApiBaseUrl = "https://api.service-main.example/";
        const string StsBaseUrl = "https://login.service-main.example/";
        const string StorageBaseUrl = "https://files.service-main.example";
        const string MetadataBaseUrl = "https://meta.service-main.example/";
        const string RedirectUrl = "http://localhost/";

        public LiveServerFactory()
        {
            _scope = ApiScopes.StsDefaultScope;
        }


        public IServerConfig MakeServerConfiguration()
        {
            ServerConfiguration serverConfig = new ServerConfiguration(ClientId, ClientSecret, _scope);
            serverConfig.SetBaseUrls(ApiBaseUrl, StsBaseUrl, StorageBaseUrl, MetadataBaseUrl);
            serverConfig.SetRedirectUrl(RedirectUrl);
            return serverConfig;
        }
    }
}
