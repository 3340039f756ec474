using System;
using System.Windows.Media.Imaging;

namespace SnagitCommonDotNet.Utilities
{
	/// <summary>
	/// Makes bitmap images from a URI string for the identity content and product icon.
	/// </summary>
	public static class BitmapImageUtils
	{
		/// <summary>
		/// Returns null for an empty or malformed URI, such as a profile without a picture.
		/// </summary>
		public static BitmapImage CreateBitmapImageFromUriWithOption(string uri, BitmapCreateOptions options)
		{
			if (string.IsNullOrWhiteSpace(uri) || !Uri.TryCreate(uri, UriKind.Absolute, out var source))
			{
				return null;
			}

			var image = new BitmapImage();
			image.BeginInit();
			image.CreateOptions = options;
			image.UriSource = source;
			image.EndInit();
			return image;
		}
	}
}
