/*
 * Result window whose view model is set as DataContext before its XAML loads. A tunneling key
 * handler closes it on Escape, even when a child control has focus.
 */
using System.Windows.Interop;
using System.Windows.Input;
using System.Windows;
using SnagitCommonDotNet.Controls;

namespace SnagitCommonDotNet.OCR
{
    public partial class OcrResultDialog : CommonWindow
    {
        public OcrResultDialog(OcrResultVm viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
            PreviewKeyDown += (s, e) =>
            {
                if (e?.Key == Key.Escape)
                {
                    Close();
                }
            };
        }
    }
}
