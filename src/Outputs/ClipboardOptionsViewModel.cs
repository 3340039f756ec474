/*
 * Holds the clipboard option for preventing transparency, stored in a backing field and set
 * through the inherited SetProperty.
 */
namespace SnagitCommonDotNet.Outputs
{
    public class ClipboardOptionsViewModel : OutputOptionsViewModel
    {
        private bool _preventClipboardTransparency;
        public bool PreventClipboardTransparency
        {
            get { return _preventClipboardTransparency; }
            set { SetProperty(ref _preventClipboardTransparency, value); }
        }
    }
}
