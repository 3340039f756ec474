/*
 * Shows progress while an output runs, with the title and body text formatted around the output
 * name and a shared sharing-state view model exposed for binding. The cancel and close buttons
 * both route through Cancel, which calls the caller's action only when cancelling was allowed. The
 * close button also shuts the window.
 */
using System;
using System.Windows;

namespace SnagitCommonDotNet.Outputs.Dialogs
{
	/// <summary>
	/// Interaction logic for OutputProgressDialog.xaml
	/// </summary>
	public partial class OutputProgressDialog
	{
		private readonly Action _cancelAction;
		private readonly bool _canCancel;

		public OutputProgressDialog(string outputName, bool isDeterminate, bool canCancel, SharingStateViewModel sharingState, Action cancelAction)
		{
			// SharingState is get-only and has no change notification, so it must be assigned
			// before InitializeComponent lets bindings read it.
			SharingState = sharingState;
			InitializeComponent();
			_canCancel = canCancel;
			WindowTitle.Text = string.Format(SnagitCommonDotNetRes.Resources.OutputProgressBarTitle, outputName);
			ProgressBarBody.Text = string.Format(SnagitCommonDotNetRes.Resources.OutputProgressBarBody, outputName);
			_cancelAction = cancelAction;
			CancelButton.Visibility = canCancel ? Visibility.Visible : Visibility.Collapsed;
			ProgressBarControl.IsIndeterminate = !isDeterminate;
		}

		private void OnCancelButtonClicked(object sender, RoutedEventArgs e)
		{
			Cancel();
		}

		private void OnCloseButtonClicked(object sender, RoutedEventArgs e)
		{
			Cancel();
			Close();
		}

		private void Cancel()
		{
			// When canCancel is false, the action is never invoked, so a caller may pass null in
			// that case.
			if(_canCancel)
			{
				_cancelAction.Invoke();
			}
		}

		public SharingStateViewModel SharingState { get; }
	}
}
