// Stands in for the native host's resolved paths: everything under one folder in the temp
// directory (or the folder set in OBSADEX_EXAMPLE_DATA).
using System;
using System.IO;
using SnagitCommonDotNet.Utilities;

namespace Example.Host
{
    public class SnagitPathsHost : ISnagitPaths
    {
        public string Root { get; set; } = Environment.GetEnvironmentVariable("OBSADEX_EXAMPLE_DATA")
                                           ?? Path.Combine(Path.GetTempPath(), "obsadex-example");

        public string UserSettingsDirectory => Path.Combine(Root, "Settings");
        public string AppDataRoamingSnagitDirectory => Path.Combine(Root, "Roaming");
        public string OutputInstallRootDirectory => Path.Combine(Root, "Outputs");
        public string PreviousOutputInstallDirectory => Path.Combine(Root, "Outputs", "Previous");
        public string OutputInstallDirectory => Path.Combine(Root, "Outputs", "Current");
        public string LegacyOutputInstallDirectory => Path.Combine(Root, "Outputs", "Legacy");
        public string DefaultOutputsDirectory => Path.Combine(Root, "Outputs", "Default");
        public string PresetsXmlFilePath => Path.Combine(Root, "Presets.xml");
    }
}
