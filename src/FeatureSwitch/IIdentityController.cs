/*
 * Declares a controller that reports whether the user is registered.
 */
using CodeGeneration;

namespace SnagitCommonDotNet.FeatureSwitch
{
	[GenerateInteropController]
	public interface IIdentityController
	{
		bool IsRegistered();
	}
}
