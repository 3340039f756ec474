using Microsoft.WindowsAPICodePack.Taskbar;

namespace SnagitCommonDotNet.Utilities.Wrappers
{
    /// <summary>
    /// Hands each call on to <see cref="TaskbarManager"/>.
    /// </summary>
    internal sealed class TaskbarManagerWrapper : ITaskbarManager
    {
        public TaskbarManager GetInstance() => TaskbarManager.Instance;

        public bool GetIsPlatformSupported() => TaskbarManager.IsPlatformSupported;

        public void SetProgressState(TaskbarProgressBarState state) => TaskbarManager.Instance.SetProgressState(state);

        public void SetProgressValue(int currentValue, int maximumValue) => TaskbarManager.Instance.SetProgressValue(currentValue, maximumValue);
    }
}
