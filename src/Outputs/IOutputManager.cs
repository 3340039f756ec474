using System;
using AccessoryManager;
using CodeGeneration;

namespace SnagitCommonDotNet.Outputs
{
    /// <summary>
    /// The output registry as the library's own views and converters use it.
    /// </summary>
    public interface IOutputManager : IOutputManagerInterop
    {
        OutputsViewModel ViewModel { get; }

        OutputViewModel GetOutputVmById(string outputId);
    }

    /// <summary>
    /// The output registry as the host calls it: it loads the built-in and installed outputs and
    /// asks about them.
    /// </summary>
    [GenerateInteropInterface]
    public interface IOutputManagerInterop
    {
        void LoadBuiltInOutput(string id, string title, string description, IntPtr iconHandle, DocumentShareType shareTypes);

        void LoadInstalledOutputs();

        bool IdSupportsDocType(string outputId, DocumentShareType docType);

        void RefreshRegistryOutputOptions();

        void CommitRegistryOutputOptions();

        StringListContainer GetSupportedImageExtensions(string pluginId);

        bool IsValidPluginId(string pluginId);

        bool CanEditOutputs();

        string GetOutputTitleById(string pluginId);

        string GetOutputIconLocationById(string outputId);
    }
}
