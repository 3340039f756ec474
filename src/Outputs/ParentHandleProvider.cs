using System;
using SnagitCommonDotNet.Utilities;

namespace SnagitCommonDotNet.Outputs
{
    /// <summary>
    /// The native window that owns the output dialogs: the root window the host hands in through
    /// SetRootHandle; IntPtr.Zero shows them without an owner.
    /// </summary>
    public class ParentHandleProvider
    {
        private readonly IParentWindowWrapper _parentWindow;

        public ParentHandleProvider(IParentWindowWrapper parentWindow) => _parentWindow = parentWindow;

        public IntPtr Handle => _parentWindow.Handle;
    }
}
