// Stands in for the native host program: its output controller. It answers from its own state
// (signature verdict, manifest URL) and records what it is told.
using System;
using System.Collections.Generic;
using SnagitCommonDotNet.Outputs;

namespace Example.Host
{
    public class OutputControllerHost : IOutputController
    {
        public bool SignaturesValid { get; set; } = true;
        public string ManifestUrl { get; set; } = string.Empty;
        public List<string> InstalledPluginIds { get; } = new List<string>();

        public bool VerifySignature(string dllFilePath) => SignaturesValid;

        public void NotifyOutputInstalled(string pluginId)
        {
            InstalledPluginIds.Add(pluginId);
            Console.WriteLine("host: output installed " + pluginId);
        }

        public void TryToRestartSnagit() => Console.WriteLine("host: restart requested");

        public bool PrepareScreencast() => true;

        public bool PrepareRelay() => true;

        public string GetOutputManifestUrl() => ManifestUrl;
    }
}
