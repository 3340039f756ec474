/*
 * Declares the controller callback for a request to view output.
 */
using CodeGeneration;

namespace SnagitCommonDotNet
{
	[GenerateInteropController]
	public interface IToasterController
	{
		void OnViewOutput();
	}
}
