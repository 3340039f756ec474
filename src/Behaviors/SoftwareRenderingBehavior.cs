/*
 * Forces the attached window to render in software only. Once its Win32 handle exists
 * (SourceInitialized), it sets the render mode on the HwndSource's composition target, and any
 * exception is ignored.
 */
using Microsoft.Xaml.Behaviors;
using System;
using System.Windows;
using System.Windows.Interop;

namespace SnagitCommonDotNet.Behaviors
{
	public sealed class SoftwareRenderingBehavior : Behavior<Window>
	{
		protected override void OnAttached()
		{
			AssociatedObject.SourceInitialized += AssociatedObject_SourceInitialized;
		}

		protected override void OnDetaching()
		{
			AssociatedObject.SourceInitialized -= AssociatedObject_SourceInitialized;
		}

		private void AssociatedObject_SourceInitialized(object sender, EventArgs e)
		{
			try
			{
				if (PresentationSource.FromVisual(AssociatedObject) is HwndSource source)
				{
					source.CompositionTarget.RenderMode = RenderMode.SoftwareOnly;
				}
			}
			catch (Exception)
			{
			}
		}
	}
}
