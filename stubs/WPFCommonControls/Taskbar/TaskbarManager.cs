// Stand-in for Microsoft.WindowsAPICodePack.Taskbar (not served by the registry here): the
// taskbar progress of the main window. The shell's taskbar is not driven here, so setting the
// progress shows nothing.
namespace Microsoft.WindowsAPICodePack.Taskbar
{
    public enum TaskbarProgressBarState { NoProgress = 0, Indeterminate = 1, Normal = 2 }

    public class TaskbarManager
    {
        public static TaskbarManager Instance { get; } = new TaskbarManager();

        public static bool IsPlatformSupported => System.Environment.OSVersion.Platform == System.PlatformID.Win32NT;

        public void SetProgressState(TaskbarProgressBarState state) { }

        public void SetProgressValue(int currentValue, int maximumValue) { }
    }
}
