/*
 * Wait-handle abstraction with set, reset and blocking wait, each returning bool.
 */
namespace SnagitCommonDotNet.Utilities
{
   public interface IEventWaitHandle
   {
      bool Set();
      bool Reset();
      bool WaitOne();
   }
}
