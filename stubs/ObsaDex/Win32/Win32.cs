// Stand-in for the maker's ObsaDex.Win32 library (not served by any registry): the Win32 calls the
// code makes, declared as plain P/Invoke into user32 and gdi32.
using System;
using System.Runtime.InteropServices;

namespace ObsaDex.Win32
{
    public enum GetWindowCmd : uint { GW_OWNER = 4 }

    public enum WindowLongIndex { GWL_EXSTYLE = -20 }

    [Flags]
    public enum SetWindowPosFlags : uint
    {
        SWP_NOSIZE = 0x0001, SWP_NOMOVE = 0x0002, SWP_NOREDRAW = 0x0008, SWP_NOACTIVATE = 0x0010,
        SWP_NOOWNERZORDER = 0x0200, SWP_NOSENDCHANGING = 0x0400
    }

    public static class SetWindowPosInsertAfter
    {
        public static readonly IntPtr HWND_TOP = IntPtr.Zero;
        public static readonly IntPtr HWND_BOTTOM = new IntPtr(1);
        public static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);
        public static readonly IntPtr HWND_NOTOPMOST = new IntPtr(-2);
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct RECT { public int Left, Top, Right, Bottom; }

    public static class User32
    {
        [DllImport("user32.dll")] public static extern IntPtr GetWindow(IntPtr hWnd, GetWindowCmd uCmd);
        [DllImport("user32.dll")] public static extern bool SetForegroundWindow(IntPtr hWnd);
        [DllImport("user32.dll")] public static extern IntPtr SetActiveWindow(IntPtr hWnd);
        [DllImport("user32.dll")] public static extern uint GetWindowLong(IntPtr hWnd, WindowLongIndex nIndex);
        [DllImport("user32.dll")] public static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);
        [DllImport("user32.dll")] public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, SetWindowPosFlags uFlags);
    }

    public static class GDI32
    {
        [DllImport("gdi32.dll")] public static extern bool DeleteObject(IntPtr hObject);
    }
}
