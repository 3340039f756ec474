/*
 * Recolours a shape in a window as the window gains or loses its active state. Once the window's
 * native handle exists, a hook on its message procedure watches message 0x86 and fills FlashShape
 * with ActiveBrush when wParam is nonzero and with InactiveBrush otherwise. The hook never marks
 * messages handled, so the window's normal processing continues.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Shapes;
using Microsoft.Xaml.Behaviors;

namespace SnagitCommonDotNet.OfflineActivation.ReusableDialog.AttachedBehaviors
{
	public class FlashOnClickOffWindowBehavior : Behavior<Window>
	{
		public static readonly DependencyProperty FlashShapeProperty =
			DependencyProperty.Register(nameof(FlashShape), typeof(Shape),
				typeof(FlashOnClickOffWindowBehavior), new PropertyMetadata(null));

		public static readonly DependencyProperty ActiveBrushProperty =
			DependencyProperty.Register(nameof(ActiveBrush), typeof(SolidColorBrush),
				typeof(FlashOnClickOffWindowBehavior), new PropertyMetadata(new SolidColorBrush(Colors.Black)));

		public static readonly DependencyProperty InactiveBrushProperty =
			DependencyProperty.Register(nameof(InactiveBrush), typeof(SolidColorBrush),
				typeof(FlashOnClickOffWindowBehavior), new PropertyMetadata(new SolidColorBrush(Colors.Black)));

		protected override void OnAttached()
		{
			// The native handle doesn't exist until SourceInitialized, so the hook is added then
			// rather than here.
			AssociatedObject.SourceInitialized += OnSourceInitialized;
		}

		protected override void OnDetaching()
		{
			AssociatedObject.SourceInitialized -= OnSourceInitialized;
		}

		public Shape FlashShape
		{
			set => SetValue(FlashShapeProperty, value);
			get => (Shape) GetValue(FlashShapeProperty);
		}

		public SolidColorBrush ActiveBrush
		{
			set => SetValue(ActiveBrushProperty, value);
			get => (SolidColorBrush) GetValue(ActiveBrushProperty);
		}

		public SolidColorBrush InactiveBrush
		{
			set => SetValue(InactiveBrushProperty, value);
			get => (SolidColorBrush) GetValue(InactiveBrushProperty);
		}

		private void OnSourceInitialized(object sender, EventArgs e)
		{
			var windowHandle = new WindowInteropHelper(AssociatedObject).Handle;
			if (windowHandle != IntPtr.Zero)
			{
				// windowHandle makes it so it only triggers when this specific window gets notified
				HwndSource.FromHwnd(windowHandle)?.AddHook(WndProc);
			}
		}

		private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			if (msg == 0x86)
			{
				var notifyingActiveChange = wParam != IntPtr.Zero;
				FlashShape.Fill = notifyingActiveChange ? ActiveBrush : InactiveBrush;
			}

			return IntPtr.Zero;
		}
	}
}
