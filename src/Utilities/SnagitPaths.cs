using System;
using System.IO;
using SnagitCommonDotNet.Registry;

namespace SnagitCommonDotNet.Utilities
{
    /// <summary>
    /// The folders of the current user's data and of the installed outputs. Per-version folders
    /// are named "{AppDataRoamingSnagitDirectory} {version}"; the version matches
    /// RegistryKeyPath.SnagitVersion. The install's settings (AppDataPath, AccessoryInstallPath)
    /// take precedence where they are set.
    /// </summary>
    internal sealed class SnagitPaths : ISnagitPaths
    {
        private const int CurrentVersion = 19;
        private readonly IRegistryConfig _registry;

        public SnagitPaths(IRegistryConfig registry)
        {
            _registry = registry;
        }

        private static string VendorDirectory =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ObsaDex");

        public string AppDataRoamingSnagitDirectory => Path.Combine(VendorDirectory, "Capture");

        public string UserSettingsDirectory
        {
            get
            {
                var path = _registry.GetValue(StringItem.UserSettingsPath);
                return string.IsNullOrEmpty(path) ? $"{AppDataRoamingSnagitDirectory} {CurrentVersion}" : path;
            }
        }

        public string OutputInstallRootDirectory => Path.Combine(VendorDirectory, "Outputs");

        public string PreviousOutputInstallDirectory => Path.Combine(OutputInstallRootDirectory, (CurrentVersion - 1).ToString());

        public string OutputInstallDirectory => Path.Combine(OutputInstallRootDirectory, CurrentVersion.ToString());

        public string LegacyOutputInstallDirectory => Path.Combine(AppDataRoamingSnagitDirectory, "Outputs");

        /// <summary>
        /// The packages that ship with the program, beside its files.
        /// </summary>
        public string DefaultOutputsDirectory
        {
            get
            {
                var installPath = _registry.GetValue(StringItem.AccessoryInstallPath);
                return Path.Combine(string.IsNullOrEmpty(installPath) ? AppDomain.CurrentDomain.BaseDirectory : installPath, "Outputs");
            }
        }

        public string PresetsXmlFilePath => Path.Combine(UserSettingsDirectory, "Presets.xml");
    }
}
