// Stands in for the native host's inter-process notifier: the other process is not running unless
// set, and sent notifications are printed.
using System;
using SnagitCommonDotNet.Utilities;

namespace Example.Host
{
    public class IPCNotifyControllerHost : IIPCNotifyController
    {
        public bool OtherProcessRunning { get; set; }

        public bool IsOtherProcessRunning(SnagitProcess currentProcess) => OtherProcessRunning;
        public void SendIPCNotify(SnagitProcess process, IPCNotifyWhich notify, int data, SendIPCNotifyParameters parameters) =>
            Console.WriteLine($"host: IPC {notify}({data}) to {process}");
        public void SendIPCNotify(SnagitProcess process, IPCNotifyWhich notify, string data, SendIPCNotifyParameters parameters) =>
            Console.WriteLine($"host: IPC {notify}({data}) to {process}");
        public void SendIPCNotify(IPCNotifyProcess process, IPCNotifyWhich notify, string data, bool bStartProcessIfNotRunning, bool bWaitForMessageToBeProcessed = false) =>
            Console.WriteLine($"host: IPC {notify}({data}) to {process}");
        public void StartProcess(SnagitProcess process, bool waitUntilReady) { }
    }
}
