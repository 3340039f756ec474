// Stand-in for the maker's ObsaDex.ExtensibilityFramework library (not served by any registry):
// the plugin base class (exported to MEF as an IFeature), its metadata and file formats, and the
// output and import modules with their menu items.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reflection;

namespace ObsaDex.ExtensibilityFramework.Plugins
{
    /// <summary>Base of every plugin; each subclass is exported as an <see cref="IFeature"/>.</summary>
    [InheritedExport(typeof(IFeature))]
    public abstract class ObsaDexPlugin : IFeature
    {
        private List<IFeatureModule> _modules;

        /// <summary>The id written in the plugin's <see cref="PluginMetadataAttribute"/>.</summary>
        public string PluginId => GetType().GetCustomAttribute<PluginMetadataAttribute>()?.PluginId;

        /// <summary>The modules are created once and handed out from then on.</summary>
        public IEnumerable<IFeatureModule> GetModules() => _modules ?? (_modules = CreateModules().ToList());

        protected abstract IEnumerable<IFeatureModule> CreateModules();
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class PluginMetadataAttribute : Attribute
    {
        public PluginMetadataAttribute(string pluginId) => PluginId = pluginId;

        public string PluginId { get; }
    }

    [Flags]
    public enum FileFormatType
    {
        ImageFormat = 1,
        VideoFormat = 2
    }

    public class FileFormat
    {
        private readonly string[] _extensions;

        public FileFormat(FileFormatType type, params string[] extensions)
        {
            Type = type;
            _extensions = extensions;
        }

        public FileFormatType Type { get; }

        public bool IsOfType(FileFormatType type) => (Type & type) != 0;

        public IEnumerable<string> GetExtensions() => _extensions;
    }
}

namespace ObsaDex.ExtensibilityFramework.Plugins.Output
{
    /// <summary>An output module: where a capture can be sent.</summary>
    public abstract class ObsaDexOutput : IFeatureModule
    {
        protected ObsaDexOutput(ObsaDexPlugin plugin) => Plugin = plugin;

        public ObsaDexPlugin Plugin { get; }

        public string PluginId => Plugin.PluginId;

        public abstract string Id { get; }

        public abstract string Name { get; }

        public virtual string Description => string.Empty;

        public virtual bool SupportsImages => true;

        public virtual bool SupportsVideo => false;

        public virtual IEnumerable<FileFormat> SupportedFileFormats => null;

        public virtual bool HasOptions => false;

        /// <summary>Shows the output's own options window.</summary>
        public virtual void ShowOptions() { }

        /// <summary>The entries of the output's drop-down menu; null when it has none.</summary>
        public virtual IEnumerable<OutputMenuItem> Menu => null;
    }

    /// <summary>A menu entry without a command: shown as a separator.</summary>
    public class OutputMenuItem
    {
    }

    /// <summary>When a menu button's callback runs relative to the output itself.</summary>
    public enum MenuItemOutputTiming
    {
        BeforeExport,
        AfterExport,
        Synchronous
    }

    public class ButtonOutputMenuItem : OutputMenuItem
    {
        public string Text { get; set; }

        public MenuItemOutputTiming OutputTiming { get; set; }

        public Action Callback { get; set; }
    }
}

namespace ObsaDex.ExtensibilityFramework.Plugins.Import
{
    /// <summary>An import module: a source the application can open.</summary>
    public abstract class ObsaDexImport : IFeatureModule
    {
    }
}
