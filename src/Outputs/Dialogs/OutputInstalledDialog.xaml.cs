/*
 * Shows a dialog after an output is installed or updated, using the output itself as the data
 * context, so markup bindings and OutputIcon both read from it. The constructor picks one of two
 * button layouts. With a restart prompt, a visible restart button closes the dialog with a true
 * result and a second button acts as cancel. Without one, a single OK button serves as both
 * default and cancel.
 */
using System.Windows.Interop;
using ObsaDex.ExtensibilityFramework.Plugins.Output;

namespace SnagitCommonDotNet.Outputs.Dialogs
{
    /// <summary>
    /// Interaction logic for OutputInstalledDialog.xaml
    /// </summary>
    public partial class OutputInstalledDialog
    {
        public OutputInstalledDialog(ObsaDexOutput output, bool promptForRestart)
        {
            // This is set before InitializeComponent, so bindings created by the markup find the
            // output at once. OutputIcon later casts this same value back to an output.
            DataContext = output;
            InitializeComponent();
            if (promptForRestart)
            {
                WindowTitle.Text = SnagitCommonDotNetRes.Resources.OutputUpdateWindowTitle;
                WindowDescription.Text = SnagitCommonDotNetRes.Resources.OutputUpdateWindowDescription;
                RestartNowButton.Visibility = System.Windows.Visibility.Visible;
                RestartNowButton.Content = SnagitCommonDotNetRes.Resources.RestartNowText;
                RestartLaterOkButton.Content = SnagitCommonDotNetRes.Resources.OutputUpdateRestartLater;
                RestartNowButton.IsDefault = true;
                // Setting DialogResult to true closes a dialog shown modally, while the IsCancel
                // button closes it with false. A caller can therefore tell "restart now" from
                // "later" by the ShowDialog result.
                RestartNowButton.Click += (s, e) => DialogResult = true;
                RestartLaterOkButton.IsCancel = true;
            }
            else
            {
                WindowTitle.Text = SnagitCommonDotNetRes.Resources.OutputInstalledWindowTitle;
                RestartNowButton.Visibility = System.Windows.Visibility.Collapsed;
                RestartLaterOkButton.Content = SnagitCommonDotNetRes.Resources.Ok;
                // Making the one button both default and cancel lets Enter and Escape both dismiss
                // the dialog.
                RestartLaterOkButton.IsDefault = true;
                RestartLaterOkButton.IsCancel = true;
            }
        }

        /// <summary>
        /// Throws an invalid cast if DataContext is replaced with something other than a
        /// ObsaDexOutput.
        /// </summary>
        public System.Windows.Media.Imaging.BitmapSource OutputIcon => Utilities.ObsaDexOutputUtils.GetIconForOutput((ObsaDexOutput) DataContext);
    }
}
