using System;

namespace SnagitCommonDotNet.RenderedImage
{
    /// <summary>
    /// Implemented by the host document side; IImageHelper exposes the same queries to managed
    /// callers.
    /// </summary>
    public interface IImageController
    {
        /// <summary>
        /// If DocumentHasSelection() = true, only the selected region is returned. Otherwise,
        /// the whole document is returned.
        /// </summary>
        /// <returns>HBITMAP in Display Index of the image</returns>
        IntPtr GetActiveDocOrSelectionAsBitmap();

        /// <summary>
        /// One number stands for both horizontal and vertical resolution, so non-square resolutions
        /// cannot be reported here.
        /// </summary>
        int GetActiveDocHorizVertResolution();

        /// <returns>true if there is an active selection in the document.</returns>
        bool DocumentHasSelection();
    }

    /// <summary>
    /// Managed access to the active document image; the returned bitmap layout depends on whether a
    /// selection exists.
    /// </summary>
    public interface IImageHelper
    {
        /// <summary>
        /// If DocumentHasSelection() = true, only the selected region is returned and the rendering
        /// is done from top-down, the same as the Display Bitmaps from the graphic engine. Otherwise,
        /// the whole document is returned and there's a 1-pixel border and the rendering is done from
        /// bottom-up, the same as the Print Index bitmaps from the graphic engine.
        /// </summary>
        /// <returns>HBITMAP</returns>
        IntPtr GetActiveDocOrSelectionAsBitmap();

        /// <summary>
        /// Each HBITMAP returned by GetActiveDocOrSelectionAsBitmap should be passed here once the
        /// caller is done with it.
        /// </summary>
        void DeleteBitmap(IntPtr hbitmap);

        int GetActiveDocHorizVertResolution();

        /// <returns>true if there is an active selection in the document.</returns>
        bool DocumentHasSelection();
    }
}
