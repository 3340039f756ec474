/*
 * Adds uninstall by plugin id and an InstallationComplete event to the interop installer contract.
 */
using System;

namespace SnagitCommonDotNet.Outputs.Installer
{
	public interface IOutputInstaller : IOutputInstallerInterop
	{
		bool UninstallOutput(string pluginId, bool showUI);

		event EventHandler InstallationComplete;
	}
}
