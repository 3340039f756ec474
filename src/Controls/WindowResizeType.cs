/*
 * Resize directions as flags; All is the two combined (1 | 2 = 3).
 */
using System;

namespace SnagitCommonDotNet.Controls
{
	[Flags]
	public enum WindowResizeType
	{
		Horizontal = 1,
		Vertical = 2,
		All = 3
	}
}
