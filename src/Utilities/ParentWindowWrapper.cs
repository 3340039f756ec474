using System;
using System.Drawing;

namespace SnagitCommonDotNet.Utilities
{
    /// <summary>
    /// Keeps the state of the native root window as the host reports it through the Notify
    /// methods, and raises the matching events.
    /// </summary>
    public class ParentWindowWrapper : IParentWindowWrapper, IParentWindowWrapperInterop
    {
        public event EventHandler<WindowActivatedEventArgs> WindowActivated;
        public event EventHandler<WindowPositionChangedEventArgs> WindowPositionChanged;
        public event EventHandler WindowHidden;
        public event EventHandler<WindowClosingEventArgs> WindowClosing;
        public event EventHandler WindowBeforeClosing;
        public event EventHandler MouseLeftButtonDown;

        public bool IsMaximized { get; private set; }
        public bool IsMinimized { get; private set; }
        public bool IsActive { get; private set; }
        public bool IsVisible { get; private set; } = true;
        public IntPtr Handle { get; private set; }
        public int WindowDpi { get; private set; } = 96;

        public bool IsWindowForegroundedAndVisible() => IsVisible && IsActive && !IsMinimized;

        public bool IsApplicationActive() => IsActive;

        public void SetRootHandle(IntPtr handle)
        {
            Handle = handle;
            UpdateDpi();
        }

        public void NotifyWindowActivated(bool activated)
        {
            IsActive = activated;
            IsVisible = true;
            WindowActivated?.Invoke(this, new WindowActivatedEventArgs(activated));
        }

        public void NotifyPositionChanged(bool isMaximized, bool isMinimized)
        {
            IsMaximized = isMaximized;
            IsMinimized = isMinimized;
            WindowPositionChanged?.Invoke(this, new WindowPositionChangedEventArgs(isMaximized, isMinimized));
        }

        public void NotifyWindowHidden()
        {
            IsVisible = false;
            WindowHidden?.Invoke(this, EventArgs.Empty);
        }

        public void NotifyBeforeWindowClosing() => WindowBeforeClosing?.Invoke(this, EventArgs.Empty);

        public void NotifyWindowClosing(bool runningInBackground) =>
            WindowClosing?.Invoke(this, new WindowClosingEventArgs(runningInBackground));

        public void NotifyMouseLButtonDown() => MouseLeftButtonDown?.Invoke(this, EventArgs.Empty);

        public void UpdateDpi()
        {
            if (Handle == IntPtr.Zero)
                return;
            using (var graphics = Graphics.FromHwnd(Handle))
                WindowDpi = (int)graphics.DpiX;
        }
    }
}
