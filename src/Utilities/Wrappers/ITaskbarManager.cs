using Microsoft.WindowsAPICodePack.Taskbar;

namespace SnagitCommonDotNet.Utilities.Wrappers
{
    /// <summary>
    /// Wrapper of <see cref="TaskbarManager"/>, used for unit testing.
    /// </summary>
    public interface ITaskbarManager
    {
        /// <inheritdoc cref="TaskbarManager.Instance"/>
        TaskbarManager GetInstance();

        /// <inheritdoc cref="TaskbarManager.IsPlatformSupported"/>
        bool GetIsPlatformSupported();

        /// <inheritdoc cref="TaskbarManager.SetProgressState(Microsoft.WindowsAPICodePack.Taskbar.TaskbarProgressBarState)"/>
        void SetProgressState(TaskbarProgressBarState state);

        /// <inheritdoc cref="TaskbarManager.SetProgressValue(int,int)"/>
        void SetProgressValue(int currentValue, int maximumValue);
    }
}
