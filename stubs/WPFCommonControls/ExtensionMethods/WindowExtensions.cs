// Stand-in for the maker's WPFCommonControls library (not served by any registry): shows a WPF
// window modally, owned by a native window handle.
using System;
using System.Windows;
using System.Windows.Interop;

namespace WPFCommonControls.ExtensionMethods
{
    public static class WindowExtensions
    {
        public static bool? ShowDialog(this Window window, IntPtr ownerHandle)
        {
            new WindowInteropHelper(window).Owner = ownerHandle;
            return window.ShowDialog();
        }
    }
}

namespace ObsaDex.DependencyInjection.Utility
{
    // Stand-in for the maker's ObsaDex.DependencyInjection utilities: the same owner-handle dialog.
    public static class ExtensionMethods
    {
        public static bool? ShowDialog(Window window, IntPtr ownerHandle) =>
            WPFCommonControls.ExtensionMethods.WindowExtensions.ShowDialog(window, ownerHandle);
    }
}
