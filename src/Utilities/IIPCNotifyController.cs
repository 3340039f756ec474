namespace SnagitCommonDotNet.Utilities
{
   /// <summary>
   /// Possible executables to be run
   /// </summary>
   public enum IPCNotifyProcess
   {
      /// <summary>
      /// SnagitCapture.exe
      /// </summary>
      processSnagItCapture,
      
      /// <summary>
      /// SnagitEditor.exe
      /// </summary>
      processSnagItEditor
   }

   /// <summary>
   /// Possible IPC Notification messages
   /// </summary>
   public enum IPCNotifyWhich
   {
      /// <summary>
      /// Reload the color picker's My Colors
      /// </summary>
      ipcColorPickerReloadMyColors
   }

   /// <summary>
   /// Sends notifications to the capture or editor process.
   /// </summary>
   public interface IIPCNotifyController
   {
      /// <summary>
      /// bStartProcessIfNotRunning launches the target when it is not running; with
      /// bWaitForMessageToBeProcessed the call blocks until the target has handled the message.
      /// </summary>
      void SendIPCNotify(IPCNotifyProcess process, IPCNotifyWhich notify, string data, bool bStartProcessIfNotRunning, bool bWaitForMessageToBeProcessed = false);
   }
}
