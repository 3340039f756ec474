/*
 * Asks the user to confirm removing an output, showing its name in the prompt and a system
 * question icon. Each of the three buttons stores its choice in Result and closes the window.
 * Callers read Result after the dialog returns rather than DialogResult.
 */
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SnagitCommonDotNet.Outputs.Dialogs
{
    /// <summary>
    /// These are the three possible choices read from UninstallOutputDialog.Result, one for each
    /// button the dialog offers.
    /// </summary>
    public enum UninstallOutputDialogResult
    {
        UninstallAndRestart,
		Uninstall,
        Cancel
    }

    /// <summary>
    /// Yes/No dialog used when a user wants to uninstall an output.
    /// </summary>
    public partial class UninstallOutputDialog
	{
		public UninstallOutputDialog(string outputName)
		{
			InitializeComponent();
			AreYouSureTextBlock.Text = string.Format(SnagitCommonDotNetRes.Resources.OptionsOutputsUninstallPrompt, outputName);
		}

		/// <summary>
		/// Stays Cancel if the window is closed without any button.
		/// </summary>
		public UninstallOutputDialogResult Result { get; private set; } = UninstallOutputDialogResult.Cancel;

		/// <summary>
		/// Converts the system question icon's handle to a WPF image at its full native size,
		/// because Int32Rect.Empty means no cropping. This happens once for each dialog instance.
		/// </summary>
		public ImageSource QuestionIcon { get; } = Imaging.CreateBitmapSourceFromHIcon(System.Drawing.SystemIcons.Question.Handle,
																					   System.Windows.Int32Rect.Empty,
																					   BitmapSizeOptions.FromEmptyOptions());

        private void OnRemoveAndRestartClicked(object sender, RoutedEventArgs e)
        {
            Result = UninstallOutputDialogResult.UninstallAndRestart;
            Close();
        }

		private void OnRemoveClicked(object sender, RoutedEventArgs e)
		{
			Result = UninstallOutputDialogResult.Uninstall;
			Close();
		}

		private void OnCancelClicked(object sender, RoutedEventArgs e)
		{
			Result = UninstallOutputDialogResult.Cancel;
			Close();
		}
	}
}
