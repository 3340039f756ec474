/*
 * Builds the stage server configuration. Each MakeServerConfiguration call creates a new
 * ServerConfiguration from the fixed credentials and the default STS scope, then sets the four
 * stage base URLs and the redirect URL. WebAppUploader picks this factory when the upload config's
 * TargetServer is Stage.
 */
using ObsaDex.CloudServices.Api;

namespace SnagitCommonDotNet.CloudUploader
{
    public class StageServerFactory : IServerFactory
    {
        const string ClientId = "YOUR_CLIENT_ID";
        const string ClientSecret = "YOUR_CLIENT_SECRET";
        readonly string _scope;
        const string ApiBaseUrl = "https://api.sandbox-two.example/";
        const string StsBaseUrl = "https://login.sandbox-two.example/";
        const string StorageBaseUrl = "https://files.sandbox-two.example";
        const string MetadataBaseUrl = "https://meta.sandbox-two.example/";
        const string RedirectUrl = "http://localhost/";


        public StageServerFactory()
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
