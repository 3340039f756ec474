/*
 * Loads plugin features from directories and announces the output and import modules they contain.
 * Each resolve call scans on a worker thread and adds every directory's features to the shared
 * feature provider under a lock. After the scan, it splits the plugins' modules into outputs and
 * imports and raises OutputsResolved and ImportsResolved, each only when its list is non-empty.
 * The constructor gives the provider an app context that carries the plugin context.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Composition;
using ObsaDex.ExtensibilityFramework.Plugins;
using ObsaDex.ExtensibilityFramework.Plugins.Import;
using ObsaDex.ExtensibilityFramework.Plugins.Output;

namespace SnagitCommonDotNet.Outputs.Resolver
{
	public class OutputsResolvedEventArgs : System.EventArgs
	{
		public OutputsResolvedEventArgs(IEnumerable<ObsaDexOutput> outputs) 
			=> Outputs = outputs;

		public IEnumerable<ObsaDexOutput> Outputs { get; }
	}

	public class ImportsResolvedEventArgs : System.EventArgs
	{
		public ImportsResolvedEventArgs(IEnumerable<ObsaDexImport> imports)
			=> Imports = imports;

		public IEnumerable<ObsaDexImport> Imports { get; }
	}

	internal class FeatureResolver : IFeatureResolver
	{
		public event System.EventHandler<OutputsResolvedEventArgs> OutputsResolved;
		public event System.EventHandler<ImportsResolvedEventArgs> ImportsResolved;

		/// <summary>
		/// Separate resolve calls can scan at the same time on different pool threads. This lock
		/// keeps their AddFeatures calls on the shared provider from overlapping.
		/// </summary>
		private readonly object _featureLock = new object();

		private readonly IFeatureProvider _featureProvider;
		
		public FeatureResolver(IPluginContext pluginContext, IFeatureProvider featureProvider)
		{
			_featureProvider = featureProvider;

			var appContextProvider = new AppContextProvider();
			appContextProvider.Add(pluginContext);
			_featureProvider.AppContextProvider = appContextProvider;
		}

		public async Task ResolveFeaturesInDirectoriesAsync(IEnumerable<string> directories)
		{
			var features = new List<IFeature>();

			// The list is filled only inside the task and read only after the await, so it needs
			// no lock of its own.
			await Task.Run(() =>
			{
				foreach(var directory in directories)
				{
					features.AddRange(ResolveFeatures(directory));
				}
			});

			NotifyFeaturesResolved(features);
		}

		public async Task ResolveFeaturesInDirectoryAsync(string directory)
		{
			var features = new List<IFeature>();

			await Task.Run(() => features.AddRange(ResolveFeatures(directory)));

			NotifyFeaturesResolved(features);
		}

		private IEnumerable<IFeature> ResolveFeatures(string directory)
		{
			// A fresh wrapper is created for each directory because composition fills the
			// wrapper's own import field.
			var mef = new MefWrapper();
			var features = mef.ResolveFeaturesInDirectory(directory).ToList();

			lock(_featureLock)
			{
				_featureProvider.AddFeatures(features);
			}

			return features;
		}

		private void NotifyFeaturesResolved(IEnumerable<IFeature> features)
		{
			var outputs = new List<ObsaDexOutput>();
			var imports = new List<ObsaDexImport>();

			// Only features that are plugins are examined. One plugin can contribute to both
			// lists, for example two outputs and one import.
			foreach(var plugin in features.OfType<ObsaDexPlugin>())
			{
				var modules = plugin.GetModules();
				outputs.AddRange(modules.OfType<ObsaDexOutput>());
				imports.AddRange(modules.OfType<ObsaDexImport>());
			}

			if(outputs.Any())
			{
				OutputsResolved?.Invoke(this, new OutputsResolvedEventArgs(outputs));
			}

			if(imports.Any())
			{
				ImportsResolved?.Invoke(this, new ImportsResolvedEventArgs(imports));
			}
		}
	}
}
