/*
 * Builds a view model from licence information and returns it typed as object.
 */
namespace SnagitCommonDotNet.Licensing
{
	public interface ISubscriptionViewModelFactory
	{
		object MakeViewModel(SnagitLicenseInfo licenseInfo);
	}
}
