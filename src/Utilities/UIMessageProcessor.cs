using System;
using System.Threading;
using System.Windows.Threading;

namespace SnagitCommonDotNet.Utilities
{
    /// <summary>
    /// Lets the current thread's dispatcher handle its pending messages while a caller waits.
    /// </summary>
    public static class UIMessageProcessor
    {
        /// <summary>
        /// Handles every message queued so far.
        /// </summary>
        public static void DoEvents()
        {
            var frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background,
                new DispatcherOperationCallback(f => ((DispatcherFrame)f).Continue = false), frame);
            Dispatcher.PushFrame(frame);
        }

        /// <summary>
        /// Keeps handling messages for the given number of milliseconds.
        /// </summary>
        public static void ProcessUIMessages(int milliseconds)
        {
            var until = DateTime.UtcNow.AddMilliseconds(milliseconds);
            do
            {
                DoEvents();
                Thread.Sleep(10);
            } while (DateTime.UtcNow < until);
        }
    }
}
