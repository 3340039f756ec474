/*
 * Wait dialog that CoachmarkManager shows modally while a background worker starts the other
 * process; it closes when that finishes.
 */
using System.Windows.Controls;
using SnagitCommonDotNet.Controls;
using SnagitCommonDotNet.Utilities;

namespace SnagitCommonDotNet.IUE.Coachmarks
{
	[IgnoreWindowForParenting]
	public partial class PreparingForTourWindow : CommonWindow
	{
		public PreparingForTourWindow()
		{
			InitializeComponent();
		}
	}
}
