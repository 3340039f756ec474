/*
 * Wraps a semaphore's Release and WaitOne behind an interface, so any implementation can be
 * supplied.
 */
namespace SnagitCommonDotNet.Utilities
{
	public interface ISemaphoreWrapper
	{
		int Release();
		bool WaitOne();
	}
}
