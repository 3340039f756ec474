using CodeGeneration;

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
      ipcColorPickerReloadMyColors,
      ipcContinueCoachMarkWorkflow,
      ipcEndCoachMarkWorkflow,
      ipcForegroundEditor,
      ipcIsCoachmarkWorkflowActive,
      ipcRegisterCMEnhancedScreenshotsWorkflow,
      ipcRegisterCMQuickVideoWorkflow,
      ipcIdentitySignInStatusChanged
   }

   /// <summary>
   /// How a notification is delivered.
   /// </summary>
   [GenerateInteropDataObject]
   public class SendIPCNotifyParameters
   {
      public bool StartProcessIfNotRunning { get; set; }
      public bool WaitForMessageToBeProcessed { get; set; }
   }

   /// <summary>
   /// Sends notifications to the capture or editor process.
   /// </summary>
   [GenerateInteropController]
   public interface IIPCNotifyController
   {
      void SendIPCNotify(SnagitProcess process, IPCNotifyWhich notify, int data, SendIPCNotifyParameters parameters);
      void SendIPCNotify(SnagitProcess process, IPCNotifyWhich notify, string data, SendIPCNotifyParameters parameters);
      /// <summary>
      /// Whether the process other than the given one (capture for editor, editor for capture) runs.
      /// </summary>
      bool IsOtherProcessRunning(SnagitProcess currentProcess);
      void StartProcess(SnagitProcess process, bool waitUntilReady);

      /// <summary>
      /// bStartProcessIfNotRunning launches the target when it is not running; with
      /// bWaitForMessageToBeProcessed the call blocks until the target has handled the message.
      /// </summary>
      void SendIPCNotify(IPCNotifyProcess process, IPCNotifyWhich notify, string data, bool bStartProcessIfNotRunning, bool bWaitForMessageToBeProcessed = false);
   }
}
