// Stand-in for Microsoft.WindowsAPICodePack.Taskbar (not served by the registry here): the
// taskbar progress of the main window, kept as state; the shell's taskbar itself is not driven.
namespace Microsoft.WindowsAPICodePack.Taskbar
{
    public enum TaskbarProgressBarState { NoProgress = 0, Indeterminate = 1, Normal = 2, Error = 4, Paused = 8 }

    public class TaskbarManager
    {
        public static TaskbarManager Instance { get; } = new TaskbarManager();

        public static bool IsPlatformSupported => System.Environment.OSVersion.Platform == System.PlatformID.Win32NT;

        public TaskbarProgressBarState ProgressState { get; private set; }

        public int ProgressValue { get; private set; }

        public int ProgressMaximum { get; private set; }

        public void SetProgressState(TaskbarProgressBarState state) => ProgressState = state;

        public void SetProgressValue(int currentValue, int maximumValue)
        {
            ProgressValue = currentValue;
            ProgressMaximum = maximumValue;
        }
    }
}
