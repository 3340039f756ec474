using CodeGeneration;

namespace SnagitCommonDotNet
{
	/// <summary>
	/// The host's side of the share history, handed in when the history window is created.
	/// </summary>
	[GenerateInteropController]
	public interface IShareHistoryController
	{
	}
}
