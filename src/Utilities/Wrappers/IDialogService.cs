using System;
using System.Windows;

namespace SnagitCommonDotNet.Utilities.Wrappers
{
    /// <summary>
    /// Wrapper of <see cref="TSCDialogService"/>, used for unit testing
    /// </summary>
    public interface IDialogService
    {
        /// <summary>
        /// Add a closed event to the window if applicable
        /// (Only works with a <see cref="Window"/>, will throw an exception for
        //        a <see cref="FluidWindow"/>)
        /// </summary>
        /// <param name="window">The window for the event to be attached to</param>
        /// <param name="e">The event to attach</param>
        void AddClosedEvent(Window window, EventHandler e);

        /// <summary>
        /// Remove a closed event from the window if applicable
        /// (Only works with a <see cref="Window"/>, will throw an exception for
        //        a <see cref="FluidWindow"/>)
        /// </summary>
        /// <param name="window">The window for the event to be removed from</param>
        /// <param name="e">The event to be removed</param>
        void RemoveClosedEvent(Window window, EventHandler e);

        /// <summary>
        /// Assigns the DataContext for a given window
        /// </summary>
        /// <param name="window">The window to set the DataContext on</param>
        /// <param name="value">The DataContext to apply</param>
        void SetDataContext(Window window, object value);

        /// <summary>
        /// Activate the given window and attempts to move it to the foreground
        /// </summary>
        /// <param name="window">The window to activate</param>
        /// <returns>Returns true when window is active</returns>
        bool Activate(Window window);

        /// <summary>
        /// Closes the given window
        /// </summary>
        /// <param name="window">The window to close</param>
        void Close(Window window);

        /// <summary>
        /// Displays the given window
        /// </summary>
        /// <param name="window">The window to show</param>
        void Show(Window window);
    }
}
