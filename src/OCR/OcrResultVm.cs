/*
 * View model for the OCR result dialog. ShowDialog creates the dialog, owned by a native parent
 * window. It sizes the dialog from saved pixel values capped to the parent monitor's working area,
 * turns spell check on and shows it modally. The size properties hold points bound to the window.
 * The save-and-close command converts them back to pixels, stores them and closes the dialog.
 * Window state changes update IsWindowMaximized, and the other commands open help and copy the
 * rich text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using SnagitCommonDotNet.Redirect;
using SnagitCommonDotNet.Registry;
using static ObsaDex.DependencyInjection.Dependency;
using ObsaDex.Win32;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.OCR
{
    public class OcrResultVm : ViewModelBase
    {
        #region Public Properties

        public bool IsWindowMaximized
        {
            get => _isWindowMaximized;
            set => SetProperty(ref _isWindowMaximized, value);
        }
        
        public bool SpellCheckEnabled
        {
            get => _spellCheckEnabled;
            // If enabling throws, the setter recurses with false, so spell check ends up off. A
            // throw while disabling is swallowed, which stops the recursion.
            set
            {
                try
                {
                    SetProperty(ref _spellCheckEnabled, value);
                }
                catch (Exception)
                {
                    if(value){SpellCheckEnabled = false;}
                }
            }
            
        }

        /// <summary>
        /// Held in points, converted from the stored pixels by SetWindowDimensions.
        /// </summary>
        public double OcrResultHeight
        {
            get => _ocrResultHeight;
            set => SetProperty(ref _ocrResultHeight, value);
        }

        public double OcrResultWidth
        {
            get => _ocrResultWidth;
            set => SetProperty(ref _ocrResultWidth, value);
        }

        public string OcrResultRtf
        {
            get => _ocrResultRtf;
            set => SetProperty(ref  _ocrResultRtf, value);
        }

        public RelayCommand ShowGrabTextHelpCommand => _showGrabTextHelpCommand ?? (_showGrabTextHelpCommand = new RelayCommand(() => {DependencyContainer.Resolve<IRedirect>().LaunchHelpRedirect(Redirects.HelpGrabText);}));

        /// <summary>
        /// Selecting everything first means any existing selection is replaced and the whole text
        /// is copied.
        /// </summary>
        public RelayCommand<RichTextBox> CopyAllRichTextCommand => _copyAllRichTextCommand ?? (_copyAllRichTextCommand = new RelayCommand<RichTextBox>(rtb =>
        {
            rtb.SelectAll();
            rtb.Copy();
        }));

        public RelayCommand<Window> SaveWindowSizeAndCloseCommand =>
            _saveWindowSizeAndCloseCommand ?? (_saveWindowSizeAndCloseCommand = new RelayCommand<Window>(window =>
                                                                              {
                                                                                  // Converting back to pixels keeps the stored values
                                                                                  // in the unit SetWindowDimensions reads; the int
                                                                                  // casts below truncate fractions.
                                                                                  var width = ScaleUI.ConvertPointToPixelX(OcrResultWidth);
                                                                                  var height = ScaleUI.ConvertPointToPixelY(OcrResultHeight);

                                                                                  RegistryConfig.SetValue(IntItem.OcrResultWidth,  (int)width );
                                                                                  RegistryConfig.SetValue(IntItem.OcrResultHeight, (int)height);

                                                                                  // Closes the stored dialog rather than the window
                                                                                  // argument, so ShowDialog must have run first.
                                                                                  _ocrResultDialog.Close();
                                                                              }));

        #endregion
        #region Public Methods
        public void ShowDialog(IntPtr parentHandle)
        {
            // The dialog takes this instance as its DataContext.
            _ocrResultDialog = new OcrResultDialog(this);
            _ocrResultDialog.StateChanged += OnResultDialogWindowStateChanged;

            var windowInteropHelper = new WindowInteropHelper(_ocrResultDialog);
            // The owner is set through the interop helper because the parent is a native handle,
            // not a WPF Window.
            windowInteropHelper.Owner = parentHandle;

            // Sizing happens before ShowDialog so that the first layout uses these values.
            SetWindowDimensions(parentHandle);
            SpellCheckEnabled = true;
            // Blocks until the dialog closes.
            _ocrResultDialog.ShowDialog();
        }

        public void SetWindowDimensions(IntPtr parentHandle)
        {
                // Uses the working area of the monitor that holds the parent window.
                var monitorArea = System.Windows.Forms.Screen.FromHandle(parentHandle).WorkingArea;
                double height   = RegistryConfig.GetValue(IntItem.OcrResultHeight);
                double width    = RegistryConfig.GetValue(IntItem.OcrResultWidth);

                // A stored 0 means no saved size, so the defaults of 600 x 410 pixels apply.
                if (height == 0)
                {
                    height = DefaultHeight;
                }

                if (width == 0)
                {
                    width = DefaultWidth;
                }
                // Example: a saved width of 2000 on a 1920-pixel-wide working area becomes 1920
                // pixels, which is then converted to points.
                OcrResultWidth =  ScaleUI.ConvertPixelToPointX(Math.Min(width,  monitorArea.Width) );
                OcrResultHeight = ScaleUI.ConvertPixelToPointY( Math.Min(height, monitorArea.Height) );
        }
        #endregion

        #region Private Methods

        private void OnResultDialogWindowStateChanged(object sender, EventArgs e)
        {
            var window = sender as Window;
            if (window == null) return;

            // Only the Maximized state gives true; Normal and Minimized give false.
            IsWindowMaximized = window.WindowState == WindowState.Maximized;
        }

        #endregion

        #region Private Fields
        OcrResultDialog     _ocrResultDialog;
        bool                _isWindowMaximized;
        bool                _spellCheckEnabled;
        double              _ocrResultHeight;
        double              _ocrResultWidth;
        string              _ocrResultRtf;
        RelayCommand        _showGrabTextHelpCommand;
        RelayCommand<RichTextBox> _copyAllRichTextCommand;
        RelayCommand<Window> _saveWindowSizeAndCloseCommand;
        /// <summary>
        /// These defaults are in pixels, because they pass through the pixel-to-point conversion.
        /// </summary>
        const double        DefaultHeight = 410;
        const double        DefaultWidth = 600;
        #endregion
    }
}
