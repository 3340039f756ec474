using System;

namespace SnagitCommonDotNet.Utilities.Wrappers
{
    /// <summary>
    /// Wrapper for <see cref="System.Windows.Threading.DispatcherTimer"/>, used fro unit testing.
    /// </summary>
    public interface IDispatcherTimer
    {
        /// <summary>
        /// Gets or sets a value that indicates whether the timer is running.
        /// </summary>
        bool IsEnabled { get; set; }

        /// <summary>
        /// Gets or sets the time between timer ticks.
        /// </summary>
        TimeSpan Interval { get; set; }

        /// <summary>
        /// Starts the timer.
        /// </summary>
        void Start();

        /// <summary>
        /// Stops the timer.
        /// </summary>
        void Stop();

        /// <summary>
        /// Occurs when the timer interval has elapsed.
        /// </summary>
        event EventHandler Tick;
    }
}
