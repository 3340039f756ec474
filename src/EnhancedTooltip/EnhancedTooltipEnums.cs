/*
 * Enumerations for enhanced tooltips: how a control is identified, how it is oriented, and what
 * the tooltip shows.
 */
namespace SnagitCommonDotNet.EnhancedTooltip
{
	public enum ControlIdMode
	{
		Name,
		ExactToolTip,
		FuzzyToolTip
	}

	public enum ControlOrientation
	{
		Horizontal,
		Vertical
	}

	public enum EnhancedToolTipsDisplayState
	{
		VideoAndText,
		TextOnly
	}
}
