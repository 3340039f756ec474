/*
 * Picks the one assembly in an output package that defines the plugin class, for use as a catalog
 * filter.
 */
using System.Linq;
using System.Collections.Generic;
using System;
using ObsaDex.ExtensibilityFramework.Plugins;
using ObsaDex.ExtensibilityFramework.Composition.Catalogs;
using SnagitCommonDotNet.Outputs.Utilities;

namespace SnagitCommonDotNet.Outputs.Resolver
{
    /// <summary>
    /// A filter to return just the main dll for an output package
    /// </summary>
    internal sealed class PluginFilter : ICatalogFilter
    {
        /// <summary>
        /// Finds the main dll of an output
        /// </summary>
        /// <param name="filePaths">an enumeration of files in a package directory</param>
        /// <returns>the main dll of an output</returns>
        public IEnumerable<string> FilterFiles(IEnumerable<string> filePaths)
        {
            // Only names ending in lowercase .dll qualify. Paths are tried in order and the search
            // stops at the first match, so later files are never read; the result holds one path
            // or none.
            var filteredPath = filePaths.FirstOrDefault(x => x.EndsWith(".dll") && DllContainsPlugin(x));
            return !String.IsNullOrEmpty(filteredPath) ? new[] { filteredPath } : new List<string>();
        }

        private static bool DllContainsPlugin(string dllFilePath)
        {
            var types = PluginMetadataReader.ReadTypes(dllFilePath);
            foreach (var type in types)
            {
                // Matches on the simple name of the direct base type alone; the namespace and
                // deeper ancestors are not checked.
                if (type?.BaseType?.Name == typeof(ObsaDexPlugin).Name )
                    return true;
            }
            return false;
        }
    }
}
