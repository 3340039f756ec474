/*
 * Attached property that lets a binding close a window: when its value changes on a Window, that
 * window's DialogResult is set to it, which closes a window shown with ShowDialog. Targets that
 * are not a Window are ignored, and setting the same value again does nothing.
 */
using System.Windows;

// ReSharper disable once CheckNamespace
namespace SnagitCommonDotNet.OfflineActivation.ReusableDialog.AttachedProperties
{
	public static class DialogCloser
	{
		public static readonly DependencyProperty DialogResultProperty =
			DependencyProperty.RegisterAttached(
				"DialogResult", typeof(bool?), typeof(DialogCloser),
				new PropertyMetadata(DialogResultChanged));

		public static void SetDialogResult(Window target, bool? value)
		{
			target.SetValue(DialogResultProperty, value);
		}

		public static bool? GetDialogResult(Window target)
		{
			return (bool?) target.GetValue(DialogResultProperty);
		}

		private static void DialogResultChanged(
			DependencyObject d,
			DependencyPropertyChangedEventArgs e)
		{
			if (d is Window window)
			{
				window.DialogResult = e.NewValue as bool?;
			}
		}
	}
}
