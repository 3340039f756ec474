/*
 * Separates Load and Save from the typed Settings property that the derived interface adds.
 */
namespace SnagitCommonDotNet.Settings
{
    public interface IAppSettingsProviderInterop
    {
        void Load();
        void Save();
    }

    public interface IAppSettingsProvider : IAppSettingsProviderInterop
    {
        AppSettings Settings { get; }
    }
}
