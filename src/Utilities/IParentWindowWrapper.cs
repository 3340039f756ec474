using System;
using System.Windows;
using System.Windows.Interop;

namespace SnagitCommonDotNet.Utilities
{
    /// <summary>
    /// Managed view of the native root window; the events are raised when C++ calls the matching
    /// Notify methods on IParentWindowWrapperInterop.
    /// </summary>
    public interface IParentWindowWrapper
    {
        event EventHandler<WindowActivatedEventArgs> WindowActivated;
        event EventHandler<WindowPositionChangedEventArgs> WindowPositionChanged;
        event EventHandler WindowHidden;
        event EventHandler<WindowClosingEventArgs> WindowClosing;
        /// <summary>
        /// Raised before WindowClosing.
        /// </summary>
        event EventHandler WindowBeforeClosing;
        event EventHandler MouseLeftButtonDown;

        /// <summary>
        /// Check the state of the root menu window to determine if it's visible and forgrounded and
        /// not minimized.
        /// </summary>
        /// <returns>true, if the root menu window is visible.</returns>
        bool IsWindowForegroundedAndVisible();

        bool IsApplicationActive();

        bool IsMaximized { get; }
        bool IsMinimized { get; }

        bool IsActive { get; }

        bool IsVisible { get; }

        /// <summary>
        /// Native handle set through SetRootHandle.
        /// </summary>
        IntPtr Handle { get; }

        /// <summary>
        /// Refreshed by UpdateDpi.
        /// </summary>
        int WindowDpi { get; }
    }

    // This interface implements methods that will only be called from C++. This is
    // kept separate from the IParentWindowWrapper so that the Snagit application.exe project can
    // use the interface, while the doesn't know about the C++ modules.

    public interface IParentWindowWrapperInterop
    {
        /// <summary>
        /// Must be called before other members rely on Handle.
        /// </summary>
        void SetRootHandle(IntPtr handle);
        void NotifyWindowActivated(bool activated);
        void NotifyPositionChanged(bool isMaximized, bool isMinimized);
        void NotifyWindowHidden();
        void NotifyBeforeWindowClosing();
        /// <summary>
        /// runningInBackground tells listeners that the window closes while the process keeps
        /// running.
        /// </summary>
        void NotifyWindowClosing(bool runningInBackground);
        void NotifyMouseLButtonDown();
        /// <summary>
        /// Call this after the window moves to a monitor with another DPI so that WindowDpi stays
        /// current.
        /// </summary>
        void UpdateDpi();
    }
}
