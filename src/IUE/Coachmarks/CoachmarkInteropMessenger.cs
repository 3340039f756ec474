using SnagitCommonDotNet.IUE.Interfaces;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.Wrappers;
using System;
using System.Windows;

namespace SnagitCommonDotNet.IUE.Coachmarks
{
	/// <summary>
	/// Relays tour signals to the other process over IPC and raises the matching local events when
	/// signals arrive.
	/// </summary>
	public class CoachmarkInteropMessenger : ICoachmarkInteropMessenger
	{
		public static readonly RoutedEvent ContinueEvent =
			EventManager.RegisterRoutedEvent("Continue", RoutingStrategy.Bubble, typeof(EventHandler), typeof(CoachmarkInteropMessenger));

		public static readonly RoutedEvent CancelWorkflowEvent =
			EventManager.RegisterRoutedEvent("CancelWorkflow", RoutingStrategy.Bubble, typeof(EventHandler), typeof(CoachmarkInteropMessenger));

		public static readonly RoutedEvent WorkflowActiveEvent =
			EventManager.RegisterRoutedEvent("WorkflowActive", RoutingStrategy.Bubble, typeof(EventHandler), typeof(CoachmarkInteropMessenger));

		//This manager is responsible for sending signals between both snagit Capture and Editor when activating the workflows

		/// <summary>
		/// IPC Controller that invokes communications between both snagit Capture and Editor
		/// </summary>
		private readonly IIPCNotifyController _ipcController;

		private readonly SnagitProcess _snagitProcessToNotify;
		private readonly ICoachMarkConstants _coachMarkConstants;
		private readonly IFileAccessor _file;

		public CoachmarkInteropMessenger(IDotNetAppUtils utils, IIPCNotifyController controller, IFileAccessor fileAccessor, ICoachMarkConstants constants)
		{
			// Common and Capture both talk to the Editor, and the Editor talks to Capture. A null
			// utils or any other type throws, so construction fails rather than signalling the
			// wrong process.
			_snagitProcessToNotify = utils?.ApplicationType() switch
			{
				ApplicationType.Common => SnagitProcess.Editor,
				ApplicationType.Capture => SnagitProcess.Editor,
				ApplicationType.Editor => SnagitProcess.Capture,
				null => throw new ArgumentOutOfRangeException(),
				_ => throw new ArgumentOutOfRangeException()
			};
			_ipcController = controller;
			_file = fileAccessor;
			_coachMarkConstants = constants;
		}

		public void StartOtherAppIfNotRunning()
		{
			_ipcController?.StartProcess(_snagitProcessToNotify, true);
		}

		public bool CheckIsOtherProcessRunning(SnagitProcess currentProcess)
		{
			return _ipcController?.IsOtherProcessRunning(currentProcess) ?? false;
		}

		#region Send Signals

		public void SendContinueWorkflow(OnboardingEnum walkthroughMode)
		{
			// Only the side that targets the Editor prepares sample files, before the continue
			// signal, so the Editor tray holds the file once the tour resumes there.
			if (_snagitProcessToNotify == SnagitProcess.Editor)
			{
				if (walkthroughMode == OnboardingEnum.EnhancedScreenshots)
				{
					SpecialCaseEnhancedScreenshotAddDefaultImageToTray();
				}
				else if (walkthroughMode == OnboardingEnum.QuickVideo)
				{
					SpecialCaseQuickVideoExecute();
				}
				ForegroundEditor();
				// Pumps UI messages for 200 so the foreground and tray requests are handled before
				// the continue signal follows.
				UIMessageProcessor.ProcessUIMessages(200);
			}

			SendIPCSignal(IPCNotifyWhich.ipcContinueCoachMarkWorkflow, walkthroughMode);
		}

		/// <summary>
		/// Receive IPC signal to Continue workflow.
		/// </summary> 
		public event EventHandler Continue;

		/// <summary>
		/// Receive IPC signal to Continue workflow.
		/// </summary>
		public void ReceiveContinueCoachMarkWorkflow(OnboardingEnum walkthroughMode)
		{
			Continue?.Invoke(this, new CoachmarkEventArgs
			{
				WalkthroughModeEnum = walkthroughMode
			});
		}

		/// <summary>
		/// Send IPC signal to end workflow in running SnagitProcess 
		/// (Send IPC mirrors the UI-Flow, so this is called from the SnagitProcess that has the workflow running when the user Ends the workflow in the UI)
		/// </summary>
		public void SendEndWorkflow(bool hasLostFocusDuringTour)
		{
			// The lost-focus flag travels as the int 1 or 0, and the other process is not started
			// if it is not running.
			_ipcController?.SendIPCNotify(_snagitProcessToNotify, IPCNotifyWhich.ipcEndCoachMarkWorkflow, hasLostFocusDuringTour ? 1 : 0, new SendIPCNotifyParameters());
		}

		/// <summary>
		///  Receive IPC signal to CancelWorkflow workflow.
		/// </summary>
		public event EventHandler CancelWorkflow;

		/// <summary>
		/// Receive IPC signal to end workflow in Capture
		/// </summary>
		public void ReceiveEndWorkflow(bool hasLostFocusDuringTour)
		{
			CancelWorkflow?.Invoke(this, new CoachmarkEventArgs
			{
				HasLostFocusDuringTour = hasLostFocusDuringTour
			});
		}

		public void ForegroundEditor()
		{
			// Always targets the Editor, whatever this process is, and starts the Editor if
			// needed.
			_ipcController?.SendIPCNotify(SnagitProcess.Editor, IPCNotifyWhich.ipcForegroundEditor, 0, new SendIPCNotifyParameters
			{
				StartProcessIfNotRunning = true
			});
		}

		public void SendWorkflowActive(bool isActive)
		{
			_ipcController?.SendIPCNotify(_snagitProcessToNotify, IPCNotifyWhich.ipcIsCoachmarkWorkflowActive, isActive ? 1 : 0, new SendIPCNotifyParameters());
		}

		public event EventHandler WorkflowActive;

		public void ReceiveWorkflowActive(bool isActive)
		{
			WorkflowActive?.Invoke(this, new CoachmarkEventArgs
			{
				IsWorkflowActive = isActive
			});
		}

		/// <summary>
		/// Send signal to other process via IPC for relevant events
		/// </summary>
		/// <param name="methodToCall">ipcNotifyWhich enum indicating which IPC signal to send</param>
		private void SendIPCSignal(IPCNotifyWhich methodToCall, OnboardingEnum workflowEnum)
		{
			// The tour kind is sent as its integer enum value, so the receiver must cast it back
			// to the same enum.
			_ipcController?.SendIPCNotify(_snagitProcessToNotify, methodToCall, (int)workflowEnum,
				new SendIPCNotifyParameters
				{
					StartProcessIfNotRunning = true
				});
		}
		#endregion

		#region Special Case Queries

		/// <summary>
		/// Custom construction for enhanced screenshot early access onboarding.  File gets added to AppData folder at install 
		/// </summary> 
		public void SpecialCaseEnhancedScreenshotAddDefaultImageToTray()
		{
			var path = _coachMarkConstants?.GetSpecialEnhancedScreenshotsExampleImagePath(); //not worried about OneDrive here because this is used to seed the AppData directory with a clone
			var clonedPath = _coachMarkConstants?.GetSpecialEnhancedScreenshotsCloneImagePath();
			// Copies only when the source exists and no clone is present yet, so an existing
			// clone, possibly edited, is kept. _file is dereferenced without a null check, unlike
			// the IPC controller.
			if (_file.Exists(path) && !_file.Exists(clonedPath))
				_file.Copy(path, clonedPath);

			// Runs even when nothing was copied. AddFileToEditorTrayByFilepath skips the send if
			// the clone is missing.
			AddFileToEditorTrayByFilepath(clonedPath, IPCNotifyWhich.ipcRegisterCMEnhancedScreenshotsWorkflow);
		}

		/// <summary>
		/// Custom construction for the quick video early access onboarding.  File gets added to AppData folder at install 
		/// </summary>
		private void SpecialCaseQuickVideoExecute()
		{
			var path = _coachMarkConstants?.GetSpecialQuickVideoCaseExampleVideoPath(); //not worried about OneDrive here because this is used to seed the AppData directory with a clone
			var clonedPath = _coachMarkConstants?.GetSpecialQuickVideoCaseExampleVideoClonePath();
			// Same seed-once rule as the screenshot sample: an existing clone is never
			// overwritten.
			if (_file.Exists(path) && !_file.Exists(clonedPath))
				_file.Copy(path, clonedPath);

			AddFileToEditorTrayByFilepath(clonedPath, IPCNotifyWhich.ipcRegisterCMQuickVideoWorkflow);
		}

		private void AddFileToEditorTrayByFilepath(string filepath, IPCNotifyWhich methodToCall)
		{
			// Sends nothing for a missing file, so the tour just continues without a sample in the
			// tray.
			if (!_file.Exists(filepath)) return;
			_ipcController?.SendIPCNotify(_snagitProcessToNotify, methodToCall, filepath, new SendIPCNotifyParameters
			{
				StartProcessIfNotRunning = true
			});
			// Gives the registration time to be processed before the caller moves on.
			UIMessageProcessor.ProcessUIMessages(200);
		}
		#endregion
	}
}
