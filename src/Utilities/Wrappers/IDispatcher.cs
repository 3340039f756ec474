using System;
using System.Windows.Threading;

namespace SnagitCommonDotNet.Utilities.Wrappers
{
    /// <summary>
    /// Wrapper for <see cref="Dispatcher"/>, used for unit testing
    /// </summary>
    public interface IDispatcher
    {
        /// <summary>
        /// Executes the specified System.Delegate asynchronously on the thread the Dispatcher
        /// was created on.
        /// </summary>
        /// <param name="method">
        /// A System.Delegate to a method that takes parameters specified in args, which is
        /// pushed onto the System.Windows.Threading.Dispatcher event queue.
        /// </param>
        /// <param name="priority">
        /// The priority, relative to the other pending operations in the System.Windows.Threading.Dispatcher,
        /// the specified method is invoked.
        /// </param>
        /// <param name="args">An array of objects to pass as arguments to the given method. Can be null.</param>
        /// <returns>
        /// An object representing the result of the asynchronous operation. Returns null
        /// if the operation is still pending when the target dispatcher is shutting down.
        /// </returns>
        DispatcherOperation BeginInvoke(Delegate method, DispatcherPriority priority, params object[] args);

        /// <summary>
        /// Executes the specified delegate asynchronously with the specified arguments on
        /// the thread the Dispatcher was created on.
        /// </summary>
        /// <param name="method">
        /// A System.Delegate to a method that takes parameters specified in args, which is
        /// pushed onto the System.Windows.Threading.Dispatcher event queue.
        /// </param>
        /// <returns>
        /// An object representing the result of the asynchronous operation. Returns null
        /// if the operation is still pending when the target dispatcher is shutting down.
        /// </returns>
        DispatcherOperation BeginInvoke(Delegate method);

        /// <summary>
        /// Executes the specified delegate asynchronously on the thread the Dispatcher was
        /// created on.
        /// </summary>
        /// <param name="priority">
        /// The priority, relative to the other pending operations in the System.Windows.Threading.Dispatcher,
        /// the specified method is invoked.
        /// </param>
        /// <param name="method">
        /// A System.Delegate to a method that takes parameters specified in args, which is
        /// pushed onto the System.Windows.Threading.Dispatcher event queue.
        /// </param>
        /// <param name="arg">An object to pass as an argument to the given method. Can be null.</param>
        /// <returns>
        /// An object representing the result of the asynchronous operation. Returns null
        /// if the operation is still pending when the target dispatcher is shutting down.
        /// </returns>
        DispatcherOperation BeginInvoke(DispatcherPriority priority, Delegate method, object arg, params object[] args);

        /// <summary>
        /// Determines whether the calling thread is the thread associated with this
        /// System.Windows.Threading.Dispatcher.
        /// </summary>
        /// <returns>true if the calling thread is the thread associated with this System.Windows.Threading.Dispatcher; otherwise, false.</returns>
        bool CheckAccess();

        /// <summary>
        /// Executes an System.Action synchronously on the thread the System.Windows.Threading.Dispatcher
        /// is associated with.
        /// </summary>
        /// <param name="method">An object of type System.Action that represents the delegate to invoke.</param>
        void Invoke(Action method);
    }
}
