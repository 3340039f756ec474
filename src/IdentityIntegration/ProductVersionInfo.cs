namespace SnagitCommonDotNet.Utilities
{
	/// <summary>
	/// The product's marketing version: the one the updater compares release versions against.
	/// </summary>
	public static class ProductVersionInfo
	{
		private static readonly System.Version Version = Updater.SnagitVersionConstants.CurrVersionAsVersion;

		/// <summary>Major.minor.build, e.g. "24.0.0".</summary>
		public static string MarketingVersionString => Version.ToString(3);

		public static string MarketingMajorNumberString => Version.Major.ToString();
	}
}
