// Stand-in for the maker's WPFCommonControls library (not served by any registry): GDI+ bitmap
// helpers the code calls.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace WPFCommonControls.Utilities
{
    public static class BitmapUtils
    {
        /// <summary>Copies the GDI bitmap behind the handle into a managed Bitmap.</summary>
        public static Bitmap ConvertHBitmamToBitmap(IntPtr hBitmap) => Image.FromHbitmap(hBitmap);

        /// <summary>Scales the bitmap to fit width x height, keeping its aspect ratio when asked.</summary>
        public static Bitmap ResizeBitmap(Bitmap source, int width, int height, bool keepAspectRatio)
        {
            if (keepAspectRatio)
            {
                var scale = Math.Min((double)width / source.Width, (double)height / source.Height);
                width = Math.Max(1, (int)Math.Round(source.Width * scale));
                height = Math.Max(1, (int)Math.Round(source.Height * scale));
            }
            var result = new Bitmap(width, height);
            using (var g = Graphics.FromImage(result))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(source, 0, 0, width, height);
            }
            return result;
        }
    }
}
