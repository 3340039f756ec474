using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
    /// <summary>
    /// The modal dialog that MessageBoxFactory builds: a title, an optional header, the message,
    /// an icon, the buttons added by AddButton, an optional "don't show again" check box and an
    /// optional help link. ShowDialog returns the id of the clicked button, or 0 when the window
    /// is closed without one.
    /// </summary>
    public partial class CustomMessageBox : Window
    {
        private uint _result;

        public event EventHandler<CustomMessageBoxEventArgs> ButtonSelected;

        public CustomMessageBox(
            string message,
            string title,
            string header = null,
            CustomMessageBoxIconType iconType = CustomMessageBoxIconType.None,
            Window owner = null)
        {
            InitializeComponent();

            Title = title ?? string.Empty;
            MessageText.Text = message;
            HeaderText.Text = header;
            HeaderText.Visibility = string.IsNullOrEmpty(header) ? Visibility.Collapsed : Visibility.Visible;
            IconText.Text = IconGlyph(iconType);
            IconText.Visibility = iconType == CustomMessageBoxIconType.None ? Visibility.Collapsed : Visibility.Visible;
            if (owner != null)
            {
                Owner = owner;
                WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
        }

        public bool EnableDontShowAgainCheck
        {
            get => DontShowAgainCheckBox.Visibility == Visibility.Visible;
            set => DontShowAgainCheckBox.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
        }

        public bool DontShowAgainChecked => DontShowAgainCheckBox.IsChecked == true;

        public string DontShowAgainCheckText
        {
            get => DontShowAgainCheckBox.Content as string;
            set => DontShowAgainCheckBox.Content = value;
        }

        /// <summary>
        /// When set, a help link under the message runs this command.
        /// </summary>
        public ICommand RedirectCommmand
        {
            get => RedirectHyperlink.Command;
            set
            {
                RedirectHyperlink.Command = value;
                RedirectLink.Visibility = value != null ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Buttons appear left to right in the order they are added. The cancel button also answers
        /// Escape and the default button Enter.
        /// </summary>
        public void AddButton(string text, uint id, bool isCancel = false, bool isDefault = false)
        {
            var button = new Button
            {
                Content = text,
                IsCancel = isCancel,
                IsDefault = isDefault,
                MinWidth = 80,
                Margin = new Thickness(8, 0, 0, 0),
                Padding = new Thickness(12, 2, 12, 2)
            };
            button.Click += (sender, args) =>
            {
                _result = id;
                ButtonSelected?.Invoke(this, new CustomMessageBoxEventArgs(id));
                // A cancel button closes the dialog itself through WPF's cancel handling.
                if (!isCancel)
                {
                    DialogResult = true;
                }
            };
            ButtonPanel.Children.Add(button);
        }

        public new uint ShowDialog()
        {
            _result = 0;
            base.ShowDialog();
            return _result;
        }

        private static string IconGlyph(CustomMessageBoxIconType iconType)
        {
            switch (iconType)
            {
                case CustomMessageBoxIconType.Information: return "\u2139";
                case CustomMessageBoxIconType.Question: return "?";
                case CustomMessageBoxIconType.Alert: return "\u26A0";
                case CustomMessageBoxIconType.Error: return "\u2716";
                case CustomMessageBoxIconType.Success: return "\u2714";
                default: return string.Empty;
            }
        }
    }
}
