using System;

namespace SnagitCommonDotNet.Utilities
{
    public class WindowActivatedEventArgs : EventArgs
    {
        public WindowActivatedEventArgs(bool activated)
        {
            Activated = activated;
        }

        public bool Activated { get; }
    }

    public class WindowPositionChangedEventArgs : EventArgs
    {
        public WindowPositionChangedEventArgs(bool isMaximized, bool isMinimized)
        {
            IsMaximized = isMaximized;
            IsMinimized = isMinimized;
        }

        public bool IsMaximized { get; }
        public bool IsMinimized { get; }
    }

    public class WindowClosingEventArgs : EventArgs
    {
        public WindowClosingEventArgs(bool runningInBackground)
        {
            RunningInBackground = runningInBackground;
        }

        public bool RunningInBackground { get; }
    }
}
