/*
 * Timer abstraction with Interval, an enabled flag, a Tick event, and Start and Stop.
 */
namespace SnagitCommonDotNet.Utilities
{
   using System;

   public interface IDispatcherTimer
   {
      bool IsEnabled { get; set; }
      TimeSpan Interval { get; set; }

      event EventHandler Tick;

      void Start();
      void Stop();
   }
}
