// Stand-in for ScaleUI of the maker's ObsaDex.Win32 library (not served by any registry): converts
// between WPF points (1/96 inch) and screen pixels at the system DPI.
using System;
using System.Drawing;

namespace ObsaDex.Win32
{
    public static class ScaleUI
    {
        private const double PointsPerInch = 96.0;

        private static readonly Lazy<PointF> Dpi = new Lazy<PointF>(() =>
        {
            using (var graphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                return new PointF(graphics.DpiX, graphics.DpiY);
            }
        });

        public static double ConvertPointToPixelX(double points) => points * Dpi.Value.X / PointsPerInch;

        public static double ConvertPointToPixelY(double points) => points * Dpi.Value.Y / PointsPerInch;

        public static double ConvertPixelToPointX(double pixels) => pixels * PointsPerInch / Dpi.Value.X;

        public static double ConvertPixelToPointY(double pixels) => pixels * PointsPerInch / Dpi.Value.Y;
    }
}
