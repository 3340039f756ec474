/*
 * Abstraction for queuing delegates on a dispatcher, with optional priority and arguments, that
 * returns the DispatcherOperation.
 */
namespace SnagitCommonDotNet.Utilities
{
   using System;
   using System.Windows.Threading;

   public interface IDispatcher
   {
      DispatcherOperation BeginInvoke(Delegate method);
      DispatcherOperation BeginInvoke(Delegate method, DispatcherPriority priority, params object[] args);
      DispatcherOperation BeginInvoke(DispatcherPriority priority, Delegate method, object arg, params object[] args);
   }
}
