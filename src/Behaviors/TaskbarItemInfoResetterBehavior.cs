/*
 * On each attached window's Loaded event, checks once per process whether a TaskbarInstance can be
 * created and its HrInit call succeeds, and keeps the answer in a static field. If the check
 * fails, the window's TaskbarItemInfo is set to null. Later windows reuse the stored answer
 * without trying again.
 */
using Microsoft.Win32;
using Microsoft.Xaml.Behaviors;
using System;
using System.Windows;
using System.Windows.Shell;

namespace SnagitCommonDotNet.Behaviors
{
	public class TaskbarItemInfoResetterBehavior : Behavior<Window>
	{
		/// <summary>
		/// Null means the check has not been run yet.
		/// </summary>
		private static bool? _taskbarItemInfoAvailable;

		protected override void OnAttached()
		{
			if (AssociatedObject == null)
			{
				return;
			}
			AssociatedObject.Loaded += AssociatedObject_Loaded;
		}

		protected override void OnDetaching()
		{
			if (AssociatedObject == null)
			{
				return;
			}
			AssociatedObject.Loaded -= AssociatedObject_Loaded;
		}

		private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
		{
			if (!_taskbarItemInfoAvailable.HasValue)
			{
				try
				{
					TaskbarInstance taskBarInstance = new TaskbarInstance();
					((ITaskbarList)taskBarInstance).HrInit();
					_taskbarItemInfoAvailable = true;
				}
				catch (Exception)
				{
					_taskbarItemInfoAvailable = false;
				}
			}

			if (!_taskbarItemInfoAvailable.GetValueOrDefault() && AssociatedObject != null)
			{
				AssociatedObject.TaskbarItemInfo = null;
			}
		}
	}
}
