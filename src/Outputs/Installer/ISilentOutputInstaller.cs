namespace SnagitCommonDotNet.Outputs.Installer
{
	/// <summary>
	/// Exposes functionality to install, uninstall or update outputs without user interface
	/// </summary>
	public interface ISilentOutputInstaller
	{
		/// <summary>
		/// Installs all the outputs that ship with the product
		/// </summary>
		void InstallDefaultOutputs();

		/// <summary>
		/// Unistalls all the outputs that the user has installed.  
		/// </summary>
		void UninstallOutputs();


		/// <summary>
		/// Uninstalls an output by the id of its plugin
		/// </summary>
		/// <param name="pluginId">The id of the output plugin as defined by its manifest</param>
		void UninstallOutput(string pluginId);
	}

}
