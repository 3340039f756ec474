namespace SnagitCommonDotNet.DynamicResources
{
	/// <summary>
	/// Texts that may replace the built-in ones at run time. The code names no place to download
	/// them from, so nothing is downloaded and every text is its built-in default.
	/// </summary>
	internal sealed class DynamicResourcesWrapper : IDynamicResourcesWrapper
	{
		public void DownloadResources()
		{
		}

		public string GetResource(string resourceId, string defaultValue)
		{
			return defaultValue;
		}
	}
}
