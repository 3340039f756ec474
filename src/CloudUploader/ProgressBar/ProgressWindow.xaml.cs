using System;
using System.Windows;
using System.Windows.Media.Animation;
using SnagitCommonDotNetRes;

namespace SnagitCommonDotNet.CloudUploader.ProgressBar
{
    public partial class ProgressWindow
    {
        /// <summary>
        /// The view model becomes the DataContext before InitializeComponent, so bindings see it on
        /// load.
        /// </summary>
        public ProgressWindow( Vm.ProgressWindowVm viewModel )
        {
            ViewModel = viewModel;
            InitializeComponent();
            Closed += WindowFrameCloseButtonClicked;
        }

        /// <summary>
        /// Runs for every close, including the ones started by the buttons; the clicked flag keeps
        /// those from being handled twice.
        /// </summary>
        public void WindowFrameCloseButtonClicked(object obj, EventArgs args)
        {
            //if state is Uploading then a call to OnClosingWindow is not needed
            //since the progress bar window was closed externally. We only need to cancel the upload.
            if (ViewModel.IsUploading && !ViewModel.CancelOrOkButtonWasClicked)
            {
                // Closing through the window frame during upload cancels it, like pressing Cancel.
                ViewModel.CancelClicked();
            }
            else if (!ViewModel.CancelOrOkButtonWasClicked)
            {
                //otherwise by closing the window externally we don't know the state of the user
                //thus regardless of the state we will assume that the user wants to close the
                //progress bar window.
                ViewModel.OkClicked();
            }
        }

        public Vm.ProgressWindowVm ViewModel
        {
            // Reads back the DataContext, so replacing DataContext elsewhere changes what
            // ViewModel returns.
            get { return (Vm.ProgressWindowVm)DataContext; }
            private set { DataContext = value; }
        }
    }
}
