/*
 * Resolves features from one or more directories asynchronously, also accepts features directly,
 * returns the loaded modules of a requested type, and raises ModulesAdded.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ObsaDex.ExtensibilityFramework;

namespace SnagitCommonDotNet.Outputs.Resolver
{
	public interface IThreadSafeFeatureProvider
	{
		Task ResolveFeaturesInDirectoriesAsync(IEnumerable<string> directories);

		Task ResolveFeaturesInDirectoryAsync(string directory);

		void AddFeatures(IEnumerable<IFeature> features);
		IReadOnlyList<T> GetModules<T>() where T : IFeatureModule;
		event System.EventHandler<ModulesAddedEventArgs> ModulesAdded;
	}
}
