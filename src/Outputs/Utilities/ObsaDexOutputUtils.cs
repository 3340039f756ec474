/*
 * Locates and loads the icon file that an installed output keeps in its package folder. It
 * resolves the feature provider and path service from the dependency container.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using static ObsaDex.DependencyInjection.Dependency;
using ObsaDex.ExtensibilityFramework.Plugins.Output;
using SnagitCommonDotNet.Utilities;
using ObsaDex.ExtensibilityFramework.Composition;

namespace SnagitCommonDotNet.Outputs.Utilities
{
    /// <summary>
    /// Abstraction for methods on ObsaDexOutput
    /// </summary>
    internal static class ObsaDexOutputUtils
    {
        /// <summary>
        /// This method returns the icon for a given output
        /// </summary>
        /// <param name="output">the output to return an icon for</param>
        /// <returns>a BitmapSource of an icon</returns>
        public static BitmapSource GetIconForOutput(ObsaDexOutput output)
        {
            if (output != null)
            {
                // A null output, an unknown ID or a missing file all end in null. An unknown ID
                // gives an empty path, and File.Exists is false for it.
                string filePath = GetIconLocationForOutput(output.Id);
                if (File.Exists(filePath))
                {
                    // The Icon is disposed when the using block ends, right after the bitmap
                    // source is built from its handle.
                    using (var icon = Icon.ExtractAssociatedIcon(filePath))
                        return Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                }
            }
            return null;
        }

        /// <summary>
        /// The location of an outputs icon
        /// </summary>
        /// <param name="outputId">the id of the output</param>
        /// <returns>the location of the icon</returns>
        public static string GetIconLocationForOutput(string outputId)
        {
            var featureProvider = DependencyContainer.Resolve<IFeatureProvider>();
            var snagitPaths = DependencyContainer.Resolve<ISnagitPaths>();

            // Matched by Id ignoring case, but the folder is named by PluginId: with install
            // directory C:\Outputs and PluginId {A}, the result is C:\Outputs\{A}\Icon.ico.
            var output = featureProvider.GetModules<ObsaDexOutput>()?
                .FirstOrDefault(x => string.Equals(x.Id, outputId, System.StringComparison.OrdinalIgnoreCase));

            if (output != null)
            {
                string directory = Path.Combine(snagitPaths.OutputInstallDirectory,
                    output.PluginId);
                return Path.Combine(directory, "Icon.ico");
            }
            return string.Empty;
        }
    }
}
