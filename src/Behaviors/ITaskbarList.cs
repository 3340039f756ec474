/*
 * Declares a COM taskbar-list interface by the GUID shown, based on IUnknown, so calls bind by
 * vtable slot and the method order must not change.
 */
using System;
using System.Runtime.InteropServices;

namespace SnagitCommonDotNet.Behaviors
{
	[ComImport]
	[Guid("56FDF342-FD6D-11D0-958A-006097C9A090")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	internal interface ITaskbarList
	{
		void HrInit();
		void AddTab(IntPtr hwnd);
		void DeleteTab(IntPtr hwnd);
		void ActivateTab(IntPtr hwnd);
		void SetActiveAlt(IntPtr hwnd);
	}
}
