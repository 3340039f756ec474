// Stand-in for the maker's ObsaDex.ExtensibilityFramework library (not served by any registry):
// the feature and module contracts that plugins implement, their metadata attributes, and the
// context store handed to plugins.
using System;
using System.Collections.Generic;

namespace ObsaDex.ExtensibilityFramework
{
    /// <summary>A unit that a plugin assembly exports; it offers modules (outputs, imports).</summary>
    public interface IFeature
    {
        IEnumerable<IFeatureModule> GetModules();
    }

    /// <summary>One module of a feature, e.g. an output.</summary>
    public interface IFeatureModule
    {
    }

    /// <summary>A context that the application hands to its plugins.</summary>
    public interface IPluginContext
    {
    }

    /// <summary>Holds the contexts the application offers to its plugins.</summary>
    public class AppContextProvider
    {
        private readonly List<IPluginContext> _contexts = new List<IPluginContext>();

        public void Add(IPluginContext context) => _contexts.Add(context);
    }

    /// <summary>Named by the program's feature-provider interface; no member of it is called.</summary>
    public class ModulesAddedEventArgs : EventArgs
    {
    }

    /// <summary>The version of this framework that a feature was built against, e.g. "2.0.0".</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class FeatureMetadataAttribute : Attribute
    {
        public FeatureMetadataAttribute(string architectureVersion) => ArchitectureVersion = architectureVersion;

        public string ArchitectureVersion { get; }
    }
}
