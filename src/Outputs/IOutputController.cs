using CodeGeneration;

namespace SnagitCommonDotNet.Outputs
{
    /// <summary>
    /// Handed in by the host: what the output code asks of the program itself.
    /// </summary>
    [GenerateInteropController]
    public interface IOutputController
    {
        /// <summary>
        /// True when the plugin DLL carries a valid signature.
        /// </summary>
        bool VerifySignature(string dllFilePath);

        void NotifyOutputInstalled(string pluginId);

        void TryToRestartSnagit();

        /// <summary>
        /// Readies the screencast output before its options or menu are used; false stops them.
        /// </summary>
        bool PrepareScreencast();

        bool PrepareRelay();

        /// <summary>
        /// The URL of the manifest that lists the latest version of each output.
        /// </summary>
        string GetOutputManifestUrl();
    }
}
