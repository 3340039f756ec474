/*
 * Fires a protocol event for the given protocol string.
 */
namespace SnagitCommonDotNet.Outputs
{
	public interface IProtocolContextInterop
	{
		void FireProtocolEvent(string protocolStr);
	}
}
