/*
 * Callbacks for receiving refreshed licence information and for the application gaining focus.
 */
namespace SnagitCommonDotNet.Licensing
{
	public interface ILicensingInterop
	{
		void OnRefreshLicenseInfo(SnagitLicenseInfo licenseInfo);
		void OnApplicationFocused();
	}
}
