using System.Windows;
using System.Windows.Controls;

namespace SnagitCommonDotNet.Progress
{
    /// <summary>
    /// A small progress window: title, message, bar and an optional Cancel button. Cancelling
    /// tells the controller and, when asked, closes the window.
    /// </summary>
    public class ProgressBar : IProgressBar
    {
        /// <summary>
        /// The fields hold the controls and options of the window most recently shown; they stay
        /// set after that window closes.
        /// </summary>
        private Window _window;
        private TextBlock _message;
        private System.Windows.Controls.ProgressBar _bar;
        private Button _cancel;
        private IProgressBarController _controller;
        private bool _closeOnCancel;
        private bool _cancelOnClose;
        private bool _canceled;

        public void Show(IProgressBarController controller, string title, bool modal, string message = "",
            bool bigText = false, bool cancelButton = true, bool indeterminate = false, bool closeOnCancel = true,
            bool cancelOnClose = true, int progressPercent = 0)
        {
            // Any window still open from an earlier Show is closed first, and the cancel flag
            // starts fresh for this one.
            CloseProgressWindow();
            _controller = controller;
            _closeOnCancel = closeOnCancel;
            _cancelOnClose = cancelOnClose;
            _canceled = false;
            _message = new TextBlock { Text = message, TextWrapping = TextWrapping.Wrap, FontSize = bigText ? 16 : 12 };
            _bar = new System.Windows.Controls.ProgressBar { Height = 18, Margin = new Thickness(0, 8, 0, 8), IsIndeterminate = indeterminate, Value = progressPercent };
            // IsCancel makes the Esc key press this button.
            _cancel = new Button { Content = SnagitCommonDotNetRes.Resources.Cancel, IsCancel = true, HorizontalAlignment = HorizontalAlignment.Right, MinWidth = 80 };
            _cancel.Visibility = cancelButton ? Visibility.Visible : Visibility.Collapsed;
            _cancel.Click += (s, e) => Cancel();
            var panel = new StackPanel { Margin = new Thickness(12) };
            panel.Children.Add(_message);
            panel.Children.Add(_bar);
            panel.Children.Add(_cancel);
            // The window is built in code each time; its height follows the content, and it opens
            // centred on the screen.
            _window = new Window { Title = title, Content = panel, Width = 360, SizeToContent = SizeToContent.Height, ResizeMode = ResizeMode.NoResize, WindowStartupLocation = WindowStartupLocation.CenterScreen };
            _window.Closed += (s, e) =>
            {
                // CloseProgressWindow clears _window first, so only a close by the user cancels.
                if (_window == null)
                    return;
                _window = null;
                // A close by the user cancels only when cancelOnClose is set and the job was not
                // already cancelled; the CloseProgressWindow call inside Cancel then does nothing,
                // because _window is already null.
                if (_cancelOnClose && !_canceled)
                    Cancel();
            };
            // ShowDialog returns only after the window closes, so a modal Show blocks its caller.
            if (modal)
                _window.ShowDialog();
            else
                _window.Show();
        }

        /// <summary>
        /// _window is cleared before Close, so the Closed handler can tell this close from one by
        /// the user.
        /// </summary>
        public void CloseProgressWindow()
        {
            var window = _window;
            _window = null;
            window?.Close();
        }

        public bool UpdateProgressPercent(int newValue, bool autoHide = true, bool force = false)
        {
            // Returns false before any Show or when the value equals the bar's current whole
            // value, unless force is set; with the bar at 40, an update to 40 returns false, while
            // one to 100 sets the bar and, with autoHide, closes the window.
            if (_bar == null || (!force && newValue == (int)_bar.Value))
                return false;
            _bar.Value = newValue;
            if (autoHide && newValue >= 100)
                CloseProgressWindow();
            return true;
        }

        public void SetProgressTitle(string newTitle)
        {
            if (_window != null)
                _window.Title = newTitle;
        }

        public void SetMessageText(string newMessageText)
        {
            if (_message != null)
                _message.Text = newMessageText;
        }

        public void SetCancel(bool cancelButton)
        {
            if (_cancel != null)
                _cancel.Visibility = cancelButton ? Visibility.Visible : Visibility.Collapsed;
        }

        public void SetIndeterminate(bool indeterminate)
        {
            if (_bar != null)
                _bar.IsIndeterminate = indeterminate;
        }

        /// <summary>
        /// Stays true until the next Show resets it.
        /// </summary>
        public bool IsProgressCanceled() => _canceled;

        private void Cancel()
        {
            // The flag is set before the controller is told, so the controller already sees
            // IsProgressCanceled as true.
            _canceled = true;
            _controller?.ProgressCanceled();
            if (_closeOnCancel)
                CloseProgressWindow();
        }
    }
}
