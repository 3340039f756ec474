using System;

namespace SnagitCommonDotNet.Outputs
{
    /// <summary>
    /// The native window that owns the output dialogs; IntPtr.Zero shows them without an owner.
    /// </summary>
    public class ParentHandleProvider
    {
        public IntPtr Handle { get; set; }
    }
}
