/*
 * Keeps a coachmark popup in step with a native parent window that all instances reach through one
 * static wrapper. While the popup is open it follows the wrapper's events: activation switches the
 * popup's own window between topmost and normal, hiding or minimizing the parent hides the popup's
 * content, and a move makes the popup recompute its placement. A left click anywhere in the
 * content hands activation back to the Win32 owner of the popup's window. Handlers are added on
 * Opened and removed on Closed, so a closed popup ignores the parent.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using ObsaDex.DependencyInjection;
using ObsaDex.Win32;
using SnagitCommonDotNet.Utilities;

namespace SnagitCommonDotNet.IUE
{
    public class CoachmarkMfcPopup : CoachmarkPopup
    {
        /// <summary>
        /// Extended-style bit read from GWL_EXSTYLE to tell whether the popup's window is already
        /// topmost.
        /// </summary>
        private const uint WS_EX_TOPMOST = 0x00000008;

        // This property needs to be static so that it can be initialized the first time the class is accessed
        // (hence, static constructor).  For some reason, the constructor only gets called after
        // the toolWindowId is set if the IParentWindowWrapper property is non-static.
        private static readonly IParentWindowWrapper ParentWindow;

        /// <summary>
        /// Runs before the first instance or static member is used, so the dependency container
        /// must already hold an IParentWindowWrapper at that point.
        /// </summary>
        static CoachmarkMfcPopup()
        {
            ParentWindow = Dependency.DependencyContainer.Resolve<IParentWindowWrapper>();
        }

        public CoachmarkMfcPopup()
        {
            // With Custom placement WPF positions the popup through its
            // CustomPopupPlacementCallback, and transparency lets the child draw a non-rectangular
            // outline.
            this.Placement = PlacementMode.Custom;
            this.AllowsTransparency = true;

            this.Loaded += OnPopupLoaded;
            this.Opened += OnPopupOpened;
            this.Closed += OnPopupClosed;
        }

        private void OnPopupLoaded(object sender, RoutedEventArgs e)
        {
            // Detaches itself so the click handler is attached only once, even if Loaded fires
            // again.
            this.Loaded -= OnPopupLoaded;

            // Passing true for handledEventsToo means clicks already marked handled by inner
            // controls still reach the handler.
            this.Child?.AddHandler(UIElement.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(OnChildPreviewMouseLeftButtonDown), true);
        }

        private void OnPopupOpened(object sender, EventArgs eventArgs)
        {
            // No activation event arrives for the parent's state at the moment of opening, so the
            // current state is applied directly.
            SetTopmostState(ParentWindow.IsActive);

            // The parent wrapper is static, so the popup follows it only while open; otherwise it
            // would keep every popup instance alive.
            ParentWindow.WindowActivated += OnParentWindowActivated;
            ParentWindow.WindowHidden += OnParentWindowHidden;
            ParentWindow.WindowPositionChanged += OnParentWindowPositionChanged;
        }

        private void OnPopupClosed(object sender, EventArgs eventArgs)
        {
            ParentWindow.WindowActivated -= OnParentWindowActivated;
            ParentWindow.WindowHidden -= OnParentWindowHidden;
            ParentWindow.WindowPositionChanged -= OnParentWindowPositionChanged;
        }

        private void OnParentWindowActivated(object sender, WindowActivatedEventArgs e)
        {
            SetTopmostState(e.Activated);
        }

        private void OnParentWindowHidden(object sender, EventArgs e)
        {
            ShowHide(false);
        }

        private void OnParentWindowPositionChanged(object sender, WindowPositionChangedEventArgs e)
        {
            // Move events can still arrive between closing and unsubscribing; they are ignored
            // then.
            if (!this.IsOpen)
                return;

            if (e.IsMinimized)
            {
                ShowHide(false);
                return;
            }

            ShowHide(true);

            // Changing the offset and restoring it makes WPF re-run placement, so the popup
            // follows the parent to its new position.
            this.HorizontalOffset += .1;
            this.HorizontalOffset -= .1;
        }

        private void OnChildPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!(this.Child != null && PresentationSource.FromVisual(this.Child) is HwndSource hwndSource))
                return;

            // Only the popup window's owner is activated; if the window has no owner, the click
            // does nothing.
            var ownerHandle = User32.GetWindow(hwndSource.Handle, GetWindowCmd.GW_OWNER);
            if (ownerHandle != IntPtr.Zero)
            {
                User32.SetForegroundWindow(ownerHandle);
                User32.SetActiveWindow(ownerHandle);
            }
        }

        private void SetTopmostState(bool isTop)
        {
            // An HwndSource exists only after the child is hosted in a window; until then there is
            // no handle to restyle.
            if (!(this.Child != null && PresentationSource.FromVisual(this.Child) is HwndSource hwndSource))
                return;

            var toolWindowId = hwndSource.Handle;
            var style = User32.GetWindowLong(toolWindowId, WindowLongIndex.GWL_EXSTYLE);
            var alreadyTopMost = ((style & WS_EX_TOPMOST) != 0);

            // Skips the SetWindowPos calls when the window is already in the requested state.
            if (isTop == alreadyTopMost)
            {
                return;
            }

            // SWP_NOMOVE and SWP_NOSIZE make SetWindowPos ignore the coordinates and size passed
            // below, so the rectangle only has to be readable.
            if (!User32.GetWindowRect(toolWindowId, out var rect))
            {
                return;
            }

            var flags = SetWindowPosFlags.SWP_NOSIZE | SetWindowPosFlags.SWP_NOMOVE | SetWindowPosFlags.SWP_NOREDRAW |
                        SetWindowPosFlags.SWP_NOACTIVATE | SetWindowPosFlags.SWP_NOOWNERZORDER |
                        SetWindowPosFlags.SWP_NOSENDCHANGING;

            if (isTop)
            {
                // Content is made visible before the window rises to the topmost band, because it
                // may have been hidden when the parent was hidden or minimized.
                ShowHide(true);
                User32.SetWindowPos(toolWindowId, SetWindowPosInsertAfter.HWND_TOPMOST, rect.Left, rect.Top, (int)this.Width, (int)this.Height,
                    flags);
            }
            else
            {
                // HWND_TOP doesn't de-topmost.
                User32.SetWindowPos(toolWindowId, SetWindowPosInsertAfter.HWND_BOTTOM, rect.Left, rect.Top, (int)this.Width, (int)this.Height,
                    flags);

                User32.SetWindowPos(toolWindowId, SetWindowPosInsertAfter.HWND_TOP, rect.Left, rect.Top, (int)this.Width, (int)this.Height,
                    flags);

                // The final HWND_NOTOPMOST call clears WS_EX_TOPMOST itself, so the next check in
                // this method sees the window as not topmost.
                User32.SetWindowPos(toolWindowId, SetWindowPosInsertAfter.HWND_NOTOPMOST, rect.Left, rect.Top, (int)this.Width, (int)this.Height,
                    flags);
            }
        }

        private void ShowHide(bool show)
        {
            // Does nothing while the popup is closed or has no content.
            if (!this.IsOpen || this.Child == null)
                return;

            // Hidden, unlike Collapsed, keeps the content's layout size, so showing it again does
            // not change the popup's dimensions.
            var visibility = show ? Visibility.Visible : Visibility.Hidden;
            // Visibility is set, and events are pumped, only when the value actually changes.
            if (this.Child.Visibility != visibility)
            {
                this.Child.Visibility = visibility;
                // The Dispatcher has a race condition which keeps the popup window
                // visible in certain situations.
                if (!show)
                    UIMessageProcessor.DoEvents();
            }
        }
    }
}
