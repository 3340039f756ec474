/*
 * Checks whether an output is available and finds its icon as an image or a location. It also
 * tests an architecture version, reporting through an out flag whether the plugin is newer.
 */
using System.Windows.Media.Imaging;
using ObsaDex.ExtensibilityFramework.Plugins.Output;

namespace SnagitCommonDotNet.Outputs.Utilities
{
	public interface ITechSmithOutputUtils
	{
		bool IsOutputAvailable(ObsaDexOutput output);
		BitmapSource GetIconForOutput(ObsaDexOutput output);
		string GetIconLocationForOutput(string outputId);

		bool SnagitCanUseThisArchitectureVersion(System.Version architectureVersion, out bool pluginIsNewer);
	}
}
