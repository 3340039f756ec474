using System.Runtime.InteropServices;

namespace SnagitCommonDotNet.Behaviors
{
	/// <summary>
	/// The shell's TaskbarList COM class, which implements ITaskbarList.
	/// </summary>
	[ComImport]
	[Guid("56FDF344-FD6D-11D0-958A-006097C9A090")]
	[ClassInterface(ClassInterfaceType.None)]
	internal class TaskbarInstance
	{
	}
}
