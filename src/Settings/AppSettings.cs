namespace SnagitCommonDotNet.Settings
{
    /// <summary>
    /// The application settings that IAppSettingsProvider loads and saves.
    /// </summary>
    public class AppSettings
    {
    }
}
