/*
 * Errors that IErrorDialog shows without extra data, grouped into plugin, translation, video and
 * panoramic failures.
 */
namespace SnagitCommonDotNet.Utilities
{
   public enum GenericError
   {
      OldPlugin,
      InvalidPlugin,
      IncompatiblePlugin,
      NoPermissionToInstallPlugin,
      PluginUpdateError,

      InvalidTranslationData,
      UnsupportedXliffVersion,
      TargetLanguagesMissing,

      VideoDisabled,
      VideoMediaPackNotInstalled,

      PanoramicDisabled
   }
}
