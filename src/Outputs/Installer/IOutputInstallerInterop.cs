/*
 * Installs outputs from package files, loads installed ones by plugin id, runs pending operations,
 * and reports permission errors.
 */
namespace SnagitCommonDotNet.Outputs.Installer
{
	public interface IOutputInstallerInterop
	{
		void InstallOutput(string packageFilePath, bool showUI);

		void LoadInstalledOutput(string pluginId);

		void DoPendingOutputOperations();

		void ShowInstallPermissionsError();
	}
}
