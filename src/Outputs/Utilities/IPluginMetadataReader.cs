/*
 * Verifies a plugin package and reads its id, its main DLL path and all of its DLL paths.
 */
namespace SnagitCommonDotNet.Outputs.Utilities
{
	public interface IPluginMetadataReader
	{
		void VerifyPluginPackage();
		string GetPluginId();
		string GetMainPluginDllPath();
		string[] GetAllPluginDllPaths();
	}
}
