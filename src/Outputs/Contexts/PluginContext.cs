using ObsaDex.ExtensibilityFramework;

namespace SnagitCommonDotNet.Outputs.Contexts
{
    /// <summary>
    /// The context the program hands to the output plugins it loads.
    /// </summary>
    internal class PluginContext : IPluginContext
    {
    }
}
