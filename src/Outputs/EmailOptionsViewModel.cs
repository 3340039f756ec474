/*
 * Holds two email output options, pasting as HTML and embedding images in the message, each kept
 * in a backing field and set through SetProperty.
 */
namespace SnagitCommonDotNet.Outputs
{
    public class EmailOptionsViewModel : OutputOptionsViewModel
    {
        private bool _pasteAsHtml;
        public bool PasteAsHTML
        {
            get { return _pasteAsHtml; }
            set { SetProperty(ref _pasteAsHtml, value); }
        }

        private bool _embedImagesInEmail;
        public bool EmbedImagesInEmail
        {
            get { return _embedImagesInEmail; }
            set { SetProperty(ref _embedImagesInEmail, value); }
        }
    }
}
