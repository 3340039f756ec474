// Stands in for the native host's image controller: it keeps one document image in memory, with
// its resolution and whether a part of it is selected, and answers from that state.
using System;
using System.Drawing;
using SnagitCommonDotNet.RenderedImage;

namespace Example.Host
{
    public class ImageControllerHost : IImageController
    {
        public Bitmap Document { get; set; } = new Bitmap(320, 80);
        public int HorizDpi { get; set; } = 96;
        public int VertDpi { get; set; } = 96;
        public bool HasSelection { get; set; }

        public IntPtr GetActiveDocOrSelectionAsBitmap() => Document == null ? IntPtr.Zero : Document.GetHbitmap();

        // Both resolutions packed in one number: horizontal in the high 16 bits, vertical in the low.
        public int GetActiveDocHorizVertResolution() => (HorizDpi << 16) | VertDpi;

        public bool DocumentHasSelection() => HasSelection;
    }
}
