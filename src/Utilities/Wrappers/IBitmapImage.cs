using System;
using System.Windows.Media.Imaging;

namespace SnagitCommonDotNet.Utilities.Wrappers
{
    /// <summary>
    /// Represents the BitmapImage object from the System.Windows.Media.Imaging namespace
    /// </summary>
    public interface IBitmapImage
    {
        /// <summary>
        /// The image source
        /// </summary>
        BitmapImage Image { get; }
        
        /// <summary>
        /// Gets or sets the source of the image
        /// </summary>
        Uri UriSource { get; set; }

        /// <summary>
        /// Begins initialization of the BitmapImage.
        /// </summary>
        void BeginInit();

        /// <summary>
        /// Completes initialization of the BitmapImage.
        /// </summary>
        void EndInit();
    }
}
