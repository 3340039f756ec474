/*
 * Lets the updater ask whether Snagit can close or show messages, and close it.
 */
namespace SnagitCommonDotNet.Updater
{
    public interface IUpdaterUtils
    {
        bool CanCloseSnagit();
        bool CanShowUpdaterMessages();
        void CloseSnagit();
        bool IsCaptureUIVisible();
        bool IsEditorUIVisible();
    }
}
