// Stands in for the native host: its messages to the capture and editor processes, printed; the
// other process counts as running once it was started.
using System;
using System.Collections.Generic;
using SnagitCommonDotNet.Utilities;

namespace Example.Host
{
    /// <summary>
    /// Implements IIPCNotifyController by printing every notification instead of sending it, and by
    /// keeping the Running set of processes that StartProcess has "started". The other-process
    /// check only reads that set, so a job must call StartProcess for the counterpart before
    /// IsOtherProcessRunning can return true.
    /// </summary>
    public class IPCNotifyControllerHost : IIPCNotifyController
    {
        public HashSet<SnagitProcess> Running { get; } = new HashSet<SnagitProcess>();

        private void Record(string message) => Console.WriteLine("ipc: " + message);

        public void SendIPCNotify(SnagitProcess process, IPCNotifyWhich notify, int data, SendIPCNotifyParameters parameters) =>
            Record($"{process} {notify} {data}");

        public void SendIPCNotify(SnagitProcess process, IPCNotifyWhich notify, string data, SendIPCNotifyParameters parameters) =>
            Record($"{process} {notify} {data}");

        /// <summary>
        /// Any process other than Capture, including Editor, is treated as the editor side, so its
        /// counterpart is Capture.
        /// </summary>
        public bool IsOtherProcessRunning(SnagitProcess currentProcess) =>
            Running.Contains(currentProcess == SnagitProcess.Capture ? SnagitProcess.Editor : SnagitProcess.Capture);

        /// <summary>
        /// waitUntilReady has no effect, and starting the same process twice leaves one entry
        /// because Running is a set.
        /// </summary>
        public void StartProcess(SnagitProcess process, bool waitUntilReady)
        {
            Running.Add(process);
            Record($"start {process}");
        }

        public void SendIPCNotify(IPCNotifyProcess process, IPCNotifyWhich notify, string data, bool bStartProcessIfNotRunning, bool bWaitForMessageToBeProcessed = false) =>
            Record($"{process} {notify} {data}");
    }
}
