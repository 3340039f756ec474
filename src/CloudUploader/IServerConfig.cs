/*
 * Declares the client credentials, scope and base URLs used to reach cloud services, plus a
 * factory that builds such a configuration.
 */
namespace SnagitCommonDotNet.CloudUploader
{
	public interface IServerConfig
	{
		string ClientId { get; }
		string ClientSecret{ get; }
		string Scope{ get; }

		string ApiBaseUrl{ get; }
		string StsBaseUrl{ get; }
		string StorageBaseUrl{ get; }
		string RedirectUrl{ get; }
		string MetadataBaseUrl { get; }
	}

    public interface IServerFactory
    {
        IServerConfig MakeServerConfiguration();
    }
}
