// Stand-in for the maker's ObsaDex.ExtensibilityFramework library (not served by any registry):
// the store of resolved features and the MEF directory catalog that loads only the files a filter
// lets through.
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.IO;
using System.Linq;

namespace ObsaDex.ExtensibilityFramework.Composition
{
    public interface IFeatureProvider
    {
        AppContextProvider AppContextProvider { get; set; }

        void AddFeatures(IEnumerable<IFeature> features);

        IReadOnlyList<T> GetModules<T>() where T : IFeatureModule;
    }

    /// <summary>Keeps every feature added so far and hands out their modules by type.</summary>
    public class FeatureProvider : IFeatureProvider
    {
        private readonly List<IFeature> _features = new List<IFeature>();

        public AppContextProvider AppContextProvider { get; set; }

        public void AddFeatures(IEnumerable<IFeature> features)
        {
            lock (_features)
                _features.AddRange(features);
        }

        public IReadOnlyList<T> GetModules<T>() where T : IFeatureModule
        {
            lock (_features)
                return _features.SelectMany(f => f.GetModules()).OfType<T>().ToList();
        }
    }
}

namespace ObsaDex.ExtensibilityFramework.Composition.Catalogs
{
    /// <summary>Chooses which files of a directory the catalog loads.</summary>
    public interface ICatalogFilter
    {
        IEnumerable<string> FilterFiles(IEnumerable<string> filePaths);
    }

    /// <summary>A MEF catalog over the assemblies of one directory that the filter lets through.</summary>
    public class FilteredDirectoryCatalog : ComposablePartCatalog
    {
        private readonly AggregateCatalog _catalog = new AggregateCatalog();

        public FilteredDirectoryCatalog(string directory, ICatalogFilter filter)
        {
            foreach (var file in filter.FilterFiles(Directory.GetFiles(directory)))
                _catalog.Catalogs.Add(new AssemblyCatalog(file));
        }

        public override IQueryable<ComposablePartDefinition> Parts => _catalog.Parts;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _catalog.Dispose();
            base.Dispose(disposing);
        }
    }
}
