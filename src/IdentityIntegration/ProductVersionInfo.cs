using System.Reflection;

namespace SnagitCommonDotNet.Utilities
{
	/// <summary>
	/// The product's marketing version, taken from this library's assembly version.
	/// </summary>
	public static class ProductVersionInfo
	{
		private static readonly System.Version Version = typeof(ProductVersionInfo).Assembly.GetName().Version;

		/// <summary>Major.minor.build, e.g. "24.0.0".</summary>
		public static string MarketingVersionString => Version.ToString(3);

		public static string MarketingMajorNumberString => Version.Major.ToString();
	}
}
