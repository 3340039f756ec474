/*
 * User control whose DataContext is its ReusableDialogViewModel; ShowTipAgain returns the negated
 * check box and needs that view model set.
 */
using System.Windows.Controls;
using SnagitCommonDotNet.OfflineActivation.ReusableDialog.ViewModel;

namespace SnagitCommonDotNet.OfflineActivation.ReusableDialog.CustomControls
{
	public class ReusableDialogContent : UserControl
	{
		public ReusableDialogViewModel ViewModel
		{
			get => DataContext as ReusableDialogViewModel;
			set => DataContext = value;
		}

		public bool ShowTipAgain() => !ViewModel.CheckBoxChecked;
	}
}
