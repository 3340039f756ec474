using System;
using ObsaDex.Win32;

namespace SnagitCommonDotNet.RenderedImage
{
    /// <summary>
    /// Answers the image queries from the host's IImageController and frees the bitmaps that the
    /// callers hand back.
    /// </summary>
    public class ImageHelper : IImageHelper
    {
        private readonly IImageController _imageController;

        public ImageHelper(IImageController imageController)
        {
            _imageController = imageController;
        }

        public IntPtr GetActiveDocOrSelectionAsBitmap() => _imageController.GetActiveDocOrSelectionAsBitmap();

        public void DeleteBitmap(IntPtr hbitmap)
        {
            if (hbitmap != IntPtr.Zero)
            {
                GDI32.DeleteObject(hbitmap);
            }
        }

        public int GetActiveDocHorizVertResolution() => _imageController.GetActiveDocHorizVertResolution();

        public bool DocumentHasSelection() => _imageController.DocumentHasSelection();
    }
}
