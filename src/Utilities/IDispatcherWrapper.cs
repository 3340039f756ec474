/*
 * Wraps Dispatcher.BeginInvoke behind an interface, so a delegate can be queued at a priority
 * through any implementation.
 */
using System;
using System.Windows.Threading;

namespace SnagitCommonDotNet.Utilities
{
	public interface IDispatcherWrapper
	{
		DispatcherOperation BeginInvoke(DispatcherPriority priority, Delegate method, Object arg, params object[] args);
	}
}
