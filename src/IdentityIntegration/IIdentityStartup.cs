/*
 * Contract with a single Run method that returns a bool.
 */
namespace SnagitCommonDotNet.IdentityIntegration
{
	public interface IIdentityStartup
	{
		bool Run();
	}
}
