/*
 * Builds the server configuration for the development environment. Each MakeServerConfiguration
 * call creates a new ServerConfiguration from the fixed client credentials and the default STS
 * scope, then fills in the four service base URLs and the redirect URL. WebAppUploader uses this
 * factory when the upload config's TargetServer is Development.
 */
using ObsaDex.CloudServices.Api;

namespace SnagitCommonDotNet.CloudUploader
{
    public class DevelopmentServerFactory : IServerFactory
    {
        const string ClientId = "YOUR_CLIENT_ID";
        const string ClientSecret = "YOUR_CLIENT_SECRET";
        readonly string _scope;
        const string ApiBaseUrl = "https://api.sandbox-one.example/";
        const string StsBaseUrl = "https://login.sandbox-one.example/";
        const string StorageBaseUrl = "https://files.sandbox-one.example";
        const string MetadataBaseUrl = "https://meta.sandbox-one.example/";
        const string RedirectUrl = "http://localhost/";


        public DevelopmentServerFactory()
        {
            _scope = ApiScopes.StsDefaultScope;
        }


        public IServerConfig MakeServerConfiguration()
        {
            ServerConfiguration serverConfig = new ServerConfiguration(ClientId, ClientSecret, _scope);
            // Argument order must match SetBaseUrls: API, then STS, then storage, then metadata.
            serverConfig.SetBaseUrls(ApiBaseUrl, StsBaseUrl, StorageBaseUrl, MetadataBaseUrl);
            serverConfig.SetRedirectUrl(RedirectUrl);
            return serverConfig;
        }
    }
}
