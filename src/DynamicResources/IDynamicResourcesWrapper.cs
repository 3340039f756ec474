/*
 * Contract for downloading resources and then looking one up by id, with a default value supplied
 * by the caller.
 */
namespace SnagitCommonDotNet.DynamicResources
{
	public interface IDynamicResourcesWrapper
	{
		void DownloadResources();
		string GetResource(string resourceId, string defaultValue);
	}
}
