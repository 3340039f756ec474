using System;
using System.Windows.Threading;

namespace SnagitCommonDotNet.Utilities.Wrappers
{
    /// <summary>
    /// Hands each call on to the wrapped dispatcher.
    /// </summary>
    public class DispatcherWrapper : IDispatcher, IDispatcherWrapper
    {
        private readonly Dispatcher _dispatcher;

        public DispatcherWrapper(Dispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        public DispatcherOperation BeginInvoke(Delegate method, DispatcherPriority priority, params object[] args) =>
            _dispatcher.BeginInvoke(method, priority, args);

        public DispatcherOperation BeginInvoke(Delegate method) => _dispatcher.BeginInvoke(method);

        public DispatcherOperation BeginInvoke(DispatcherPriority priority, Delegate method, object arg, params object[] args) =>
            _dispatcher.BeginInvoke(priority, method, arg, args);

        public bool CheckAccess() => _dispatcher.CheckAccess();

        public void Invoke(Action method) => _dispatcher.Invoke(method);
    }
}
