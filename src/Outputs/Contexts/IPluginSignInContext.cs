/*
 * Contract with a single OnSignedIn callback for plugin sign-in contexts.
 */
namespace SnagitCommonDotNet.Outputs.Contexts
{
	public interface IPluginSignInContext
	{
		void OnSignedIn();
	}
}
