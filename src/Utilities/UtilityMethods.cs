using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace SnagitCommonDotNet.Utilities
{
    /// <summary>
    /// Dots per inch along each axis.
    /// </summary>
    public struct DPI
    {
        public DPI(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }
        public double Y { get; }
    }

    public static class UtilityMethods
    {
        /// <summary>
        /// Runs the action on the application's UI thread, waiting for it unless blocksUIThread is
        /// false; runs it in place when this is that thread or when there is no application.
        /// </summary>
        public static void CallOnUIThread(Action action, bool blocksUIThread = true)
        {
            var dispatcher = UIDispatcher();
            if (dispatcher == null || dispatcher.CheckAccess())
                action();
            // The Delegate overloads exist in every WindowsBase, Mono's included.
            else if (blocksUIThread)
                dispatcher.Invoke((Delegate)action);
            else
                dispatcher.BeginInvoke((Delegate)action);
        }

        /// <summary>
        /// Measures, arranges and renders the element off screen at the given DPI.
        /// </summary>
        public static BitmapSource RenderAsBitmapWithoutDisplaying(UIElement element, DPI dpi)
        {
            element.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            element.Arrange(new Rect(element.DesiredSize));
            var bitmap = new RenderTargetBitmap(
                Math.Max(1, (int)Math.Ceiling(element.DesiredSize.Width * dpi.X / 96)),
                Math.Max(1, (int)Math.Ceiling(element.DesiredSize.Height * dpi.Y / 96)),
                dpi.X, dpi.Y, PixelFormats.Pbgra32);
            bitmap.Render(element);
            return bitmap;
        }

        private static Dispatcher UIDispatcher()
        {
            try
            {
                return ApplicationDispatcher();
            }
            catch (FileNotFoundException)
            {
                // No WPF presentation assemblies on this machine, so there is no UI thread.
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dispatcher ApplicationDispatcher() => Application.Current?.Dispatcher;
    }
}
