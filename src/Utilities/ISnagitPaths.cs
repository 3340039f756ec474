/*
 * Read-only paths for user settings, roaming app data and output installs, including previous,
 * legacy and default output directories, plus the presets XML file.
 */
namespace SnagitCommonDotNet.Utilities
{
   public interface ISnagitPaths
   {
      string UserSettingsDirectory { get; }
      string AppDataRoamingSnagitDirectory { get; }
      string OutputInstallRootDirectory { get; }
      string PreviousOutputInstallDirectory { get; }
      string OutputInstallDirectory { get; }
      string LegacyOutputInstallDirectory { get; }
      string DefaultOutputsDirectory { get; }
      string PresetsXmlFilePath { get;}
   }
}
