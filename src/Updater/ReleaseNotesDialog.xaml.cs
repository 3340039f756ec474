using System;
using System.Windows;
using SnagitCommonDotNet.Controls;

namespace SnagitCommonDotNet.Updater
{
    /// <summary>
    /// Shows the release notes page of the update the view model found, with its two buttons.
    /// </summary>
    public partial class ReleaseNotesDialog : CommonWindow, IDisposable
    {
        public ReleaseNotesDialog()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is UpdaterViewModel vm && vm.LatestReleaseNotes != null)
            {
                ReleaseNotesBrowser.Navigate(vm.LatestReleaseNotes);
            }
        }

        public void Dispose()
        {
            Close();
            ReleaseNotesBrowser.Dispose();
        }
    }
}
