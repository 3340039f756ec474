/*
 * Runs one MEF composition over a filtered directory catalog and returns every exported IFeature
 * found. When nothing was imported, it returns an empty list instead of null.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Composition.Catalogs;

namespace SnagitCommonDotNet.Outputs.Resolver
{
	internal sealed class MefWrapper
	{
		[ImportMany(typeof(IFeature))]
		private IEnumerable<IFeature> _features;

		public IEnumerable<IFeature> ResolveFeaturesInDirectory(string directory)
		{
			using(var catalog = new FilteredDirectoryCatalog(directory, new PluginFilter()))
			{
				using(var container = new CompositionContainer(catalog))
				{
					container.ComposeParts(this);

					return _features ?? new List<IFeature>();
				}
			}
		}
	}
}
