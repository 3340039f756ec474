/*
 * Shows the TextBlock's full text as a tooltip only while the block is narrower than its text
 * needs, checking again on every size change.
 */
using Microsoft.Xaml.Behaviors;
using System.Windows;
using System.Windows.Controls;

namespace SnagitCommonDotNet.Behaviors
{
	public class TextBlockTooltipWhenTrimmedBehavior : Behavior<TextBlock>
	{
		protected override void OnAttached()
		{
			AssociatedObject.SizeChanged += TextBlock_SizeChanged;
		}
		protected override void OnDetaching()
		{
			AssociatedObject.SizeChanged -= TextBlock_SizeChanged;
		}

		private void TextBlock_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			SetOrClearTooltip();
		}

		private void SetOrClearTooltip()
		{
			// Measuring with unlimited space makes DesiredSize the width the text needs without
			// trimming, which is then compared with the width actually given.
			AssociatedObject.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
			if (AssociatedObject.ActualWidth < AssociatedObject.DesiredSize.Width)
			{
				ToolTipService.SetToolTip(AssociatedObject, AssociatedObject.Text);
			}
			else
			{
				ToolTipService.SetToolTip(AssociatedObject, null);
			}
		}
	}
}
