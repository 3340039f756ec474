using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using SnagitCommonDotNet.IUE.Coachmarks;
using SnagitCommonDotNet.IUE.Interfaces;
using SnagitCommonDotNet.Utilities;
using WPFCommonViewModel.Command;
using WPFCommonControls.ExtensionMethods;
using Application = System.Windows.Application;

namespace SnagitCommonDotNet.IUE.Coachmarks
{
	/// <summary>
	/// Drives one guided tour at a time across the capture and editor processes; each process holds
	/// its own manager and they stay in step through the interop messenger.
	/// </summary>
	public class CoachmarkManager : ICoachmarkManager, ICoachmarkManagerInterop
	{
		/// <summary>
		/// Popups per tour, kept sorted by StepIndex; the ending popup (StepIndex -1) is held apart
		/// in _endingCoachmark.
		/// </summary>
		private Dictionary<OnboardingEnum, List<CoachmarkPopup>> _coachmarkDictionary = new Dictionary<OnboardingEnum, List<CoachmarkPopup>>();
		/// <summary>
		/// Total step count per tour; PrepareForStart drops one for a tour that starts in capture.
		/// </summary>
		private Dictionary<OnboardingEnum, int> _walkthroughModeInfo = new Dictionary<OnboardingEnum, int> {
			{ OnboardingEnum.VisualDocs, 6 },
			{ OnboardingEnum.EnhancedScreenshots, 6 },
			{ OnboardingEnum.QuickVideo, 5 },
			{ OnboardingEnum.None, 1 }
		};

		private CoachmarkPopup _currentCoachMark;
		private OnboardingEnum _walkthroughMode = OnboardingEnum.None;
		private readonly CoachmarkVm _coachmarkVm;
		private readonly CoachmarkInteropMessenger _cmInteropMessenger;
		private int _currentCoachmarkIndex;


		public static readonly RoutedEvent TourStartedEvent =
			EventManager.RegisterRoutedEvent("TourStarted", RoutingStrategy.Bubble, typeof(RoutedEventHandler),
				typeof(ICoachmarkManager));

		public event RoutedEventHandler TourStarted;

		public bool IsWorkflowActive { get; set; }

		private readonly SnagitProcess _snagitProcess;
		private CoachmarkPopup _endingCoachmark;
		private bool _closing;
		private ICoachmarkAnalytics _coachmarkAnalytics;
		private ISpotlightVm _spotlightVm;
		private WorkflowStartedFrom _workflowStartedFrom = WorkflowStartedFrom.StartedFromOtherProcess;
		private readonly IParentWindowWrapper _parentWindowWrapper;

		public CoachmarkManager(
			IDotNetAppUtils utils,
			ICoachmarkInteropMessenger messenger,
			ICoachmarkAnalytics coachmarkAnalytics,
			ISpotlightVm spotlightVm,
			IParentWindowWrapper parentWindowWrapper)
		{
			IsWorkflowActive = false;
			_coachmarkVm = new CoachmarkVm {
				NextStepCommand = new RelayCommand(NextStep),
				ExitWorkflowCommand = new RelayCommand(ExitWorkflowCommandHandler),
			};
			// A null utils falls to the discard arm and throws, as does any unlisted application
			// type.
			_snagitProcess = utils?.ApplicationType() switch
			{
				ApplicationType.Common => SnagitProcess.Capture,
				ApplicationType.Capture => SnagitProcess.Capture,
				ApplicationType.Editor => SnagitProcess.Editor,
				_ => throw new ArgumentOutOfRangeException()
			};

			_coachmarkAnalytics = coachmarkAnalytics;
			// The cast yields null for any other messenger implementation, and the subscriptions
			// below would then throw.
			_cmInteropMessenger = messenger as CoachmarkInteropMessenger;
			_cmInteropMessenger.Continue += CmInteropMessengerOnContinue;
			_cmInteropMessenger.CancelWorkflow += CmInteropMessengerOnExitWorkflow;
			_cmInteropMessenger.WorkflowActive += CmInteropMessengerOnWorkflowActive;

			_spotlightVm = spotlightVm;
			_spotlightVm.SpotlightClicked += OnSpotlightClicked;
			_spotlightVm.SpotlightParentChanged += OnSpotlightParentChanged;
			_spotlightVm.SpotlightEscapeKey += OnSpotlightEscapeKey;
			_spotlightVm.SpotlightEnterKey += OnSpotlightEnterKey;

			_parentWindowWrapper = parentWindowWrapper;
		}

		#region Handlers

		private void OnSpotlightEnterKey(object sender, RoutedEventArgs e)
		{
			NextStep();
		}


		private void OnSpotlightEscapeKey(object sender, RoutedEventArgs e)
		{
			ExitWorkflow();
		}


		private bool HasLostFocusDuringTour;

		/// <summary>
		/// Losing focus while a step is open ends the tour early and waits for the parent window to
		/// be clicked or moved before showing the regain-focus popup.
		/// </summary>
		private void OnSpotlightDeactivated(object sender, EventArgs e)
		{
			if (_currentCoachMark != null && _currentCoachMark.IsOpen)
			{
				// Cleared before ExitWorkflow so the other process learns the tour is over even if
				// exit takes the lost-focus path.
				IsWorkflowActive = false;
				_cmInteropMessenger?.SendWorkflowActive(false);
				HasLostFocusDuringTour = true;
				// Tracked before ExitWorkflow, which may reset the popup and the step.
				_coachmarkAnalytics?.TrackCustomEventExitedTour(_walkthroughMode, _currentCoachMark?.StepIndex ?? _coachmarkVm.CurrentStep, false, _snagitProcess, true, _coachmarkVm.WorkflowStartedFromEditor, false);
				ExitWorkflow();
				// Removing before adding keeps a single subscription, since capture's handler never
				// unsubscribes.
				_parentWindowWrapper.MouseLeftButtonDown -= OnParentWindowFocused;
				_parentWindowWrapper.WindowPositionChanged -= OnParentWindowFocused;
				_parentWindowWrapper.MouseLeftButtonDown += OnParentWindowFocused;
				_parentWindowWrapper.WindowPositionChanged += OnParentWindowFocused;
			}
		}

		private void OnParentWindowFocused(object sender, EventArgs e)
		{
			// Capture never shows the final popup here, so it stays subscribed and returns each
			// time.
			if (_parentWindowWrapper.IsMinimized || !_parentWindowWrapper.IsVisible || _snagitProcess == SnagitProcess.Capture)
			{
				return;
			}

			_parentWindowWrapper.MouseLeftButtonDown -= OnParentWindowFocused;
			_parentWindowWrapper.WindowPositionChanged -= OnParentWindowFocused;
			ShowFinalCoachmark();
		}

		/// <summary>
		/// Runs once: capture hides itself and hands the first step to the editor, then
		/// unsubscribes so later renders do not repeat it.
		/// </summary>
		void OnCaptureWindowRenderedOnStart(object sender, EventArgs e)
		{
			Application.Current.MainWindow.WindowState = WindowState.Minimized;
			_cmInteropMessenger?.ForegroundEditor();
			_cmInteropMessenger?.SendContinueWorkflow(_walkthroughMode);
			Application.Current.MainWindow.ContentRendered -= OnCaptureWindowRenderedOnStart;
		}

		private void CmInteropMessengerOnContinue(object sender, EventArgs e)
		{
			// Throws if the event args are not CoachmarkEventArgs.
			_walkthroughMode = ((CoachmarkEventArgs)e).WalkthroughModeEnum;

			if (_snagitProcess == SnagitProcess.Capture)
			{
				ForegroundCapture();
			}

			_spotlightVm.ShowSpotlight();

			// No current popup means this process is joining mid-tour, so it must be reset and
			// prepared before continuing.
			if (_currentCoachMark == null)
			{
				if (_snagitProcess == SnagitProcess.Capture)
				{
					_coachmarkVm.WorkflowStartedFromEditor = true;
				}
				//This will reset the Previous Coachmark
				ResetManager();
				PrepareForStart();
			}

			ContinueWorkflow();
		}

		private void ForegroundCapture()
		{
			if (Application.Current?.MainWindow?.WindowState == WindowState.Minimized)
			{
				Application.Current.MainWindow.WindowState = WindowState.Normal;
			}
			//Sometimes when you minimize the main window with 'Preferences to Minimize to System Tray' it leaves the window in a weird state, 
			//so with this if statement, it will make the window appear
			if (!Application.Current.MainWindow.IsActive)
			{
				Application.Current?.MainWindow?.Show();
				Application.Current?.MainWindow?.Activate();
				Application.Current.MainWindow.ShowInTaskbar = true;
			}
			Application.Current?.MainWindow?.Focus();

			//We temporarily set the main window as the topmost, so it will foreground regardless of what other processes come forward
			Application.Current.MainWindow.Topmost = true;
			Application.Current.MainWindow.Topmost = false;

			//We also minimize and restore the window, to force it to render
			Application.Current.MainWindow.WindowState = WindowState.Minimized;
			Application.Current.MainWindow.WindowState = WindowState.Normal;
		}

		private void CmInteropMessengerOnExitWorkflow(object sender, EventArgs e)
		{
			HasLostFocusDuringTour = ((CoachmarkEventArgs)e).HasLostFocusDuringTour;
			_coachmarkAnalytics?.TrackCustomEventExitedTour(_walkthroughMode, _currentCoachMark?.StepIndex ?? _coachmarkVm.CurrentStep, false, _snagitProcess, HasLostFocusDuringTour, _coachmarkVm.WorkflowStartedFromEditor, true);

			// The editor owns the final popup, so it shows it now if the app still has focus, or
			// once the window is clicked or moved.
			if (HasLostFocusDuringTour && _snagitProcess == SnagitProcess.Editor)
			{
				_spotlightVm?.CloseSpotlight();
				//We didn't actually lose focus of the app, we might only have lost focus of the window, so we might need to show the popup
				if (_parentWindowWrapper.IsApplicationActive())
				{
					ShowFinalCoachmark();
					return;
				}
				_parentWindowWrapper.MouseLeftButtonDown += OnParentWindowFocused;
				_parentWindowWrapper.WindowPositionChanged += OnParentWindowFocused;
				return;
			}

			ExitWorkflow(true);
		}

		void CmInteropMessengerOnWorkflowActive(object sender, EventArgs e)
		{
			IsWorkflowActive = ((CoachmarkEventArgs)e).IsWorkflowActive;
			if (IsWorkflowActive)
			{
				_spotlightVm.ShowSpotlight(false);
			}
		}

		void EndingCoachmarkOnClosed(object sender, EventArgs e)
		{
			IsWorkflowActive = false;
			_cmInteropMessenger?.SendWorkflowActive(false);
		}

		void OnSpotlightClicked(object sender, RoutedEventArgs e)
		{
			NextStep();
		}

		void OnSpotlightParentChanged(object sender, RoutedEventArgs e)
		{
			if (_currentCoachMark == null)
			{
				return;
			}

			_spotlightVm.SpotlightForPathStep(_walkthroughMode, _currentCoachMark.StepIndex);
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Popups may register more than once (for example when a view is recreated); a popup with
		/// the same mode and step replaces the earlier one instead of adding a duplicate.
		/// </summary>
		public void RegisterCoachMark(CoachmarkPopup coachmark)
		{
			coachmark.DataContext = _coachmarkVm;

			if (coachmark.StepIndex == CoachmarkVm.EndingCoachmarkIdx)
			{
				_endingCoachmark = coachmark;
				_endingCoachmark.Closed += EndingCoachmarkOnClosed;
				return;
			}

			int idx = -1;

			if (!_coachmarkDictionary.ContainsKey(coachmark.WalkthroughModeEnum))
			{
				_coachmarkDictionary.Add(coachmark.WalkthroughModeEnum, new List<CoachmarkPopup>());
			}


			idx = _coachmarkDictionary[coachmark.WalkthroughModeEnum].FindIndex(cm => cm.StepIndex == coachmark.StepIndex);

			if (idx >= 0)
			{
				_coachmarkDictionary[coachmark.WalkthroughModeEnum][idx] = coachmark;
				return;
			}
				
			_coachmarkDictionary[coachmark.WalkthroughModeEnum].Add(coachmark);
		}

		private void PrepareForStart()
		{
			// Throws KeyNotFoundException for a mode missing from _walkthroughModeInfo. Example:
			// QuickVideo started in capture gives 5 - 1 = 4 visible steps.
			_coachmarkVm.TotalSteps = _walkthroughModeInfo[_walkthroughMode];
			if (!_coachmarkVm.WorkflowStartedFromEditor && WalkthroughCanStartInCapture())
			{
				_coachmarkVm.TotalSteps--;
			}
			_coachmarkVm.ShowProgress = true;
			_coachmarkVm.IsLastStep = false;
			_coachmarkVm.FinalButtonText = SnagitCommonDotNetRes.Resources.Done;
			SortCMDictionary();

			TourStarted?.Invoke(this, new RoutedEventArgs());
		}

		/// <summary>
		/// Says whether this tour needs the other process running; from capture this is always
		/// assumed.
		/// </summary>
		private bool CheckForCoachmarksInOtherProcess()
		{
			if (_snagitProcess == SnagitProcess.Capture)
			{
				return true;
			}

			switch (_walkthroughMode)
			{
				case OnboardingEnum.QuickVideo:
				case OnboardingEnum.EnhancedScreenshots:
					return true;
				case OnboardingEnum.VisualDocs:
					return false;
				default:
					return false;
			}
		}

		public void StartWorkflow(OnboardingEnum walkthroughModeEnum, WorkflowStartedFrom startedFromEnum)
		{
			_coachmarkAnalytics?.TrackWorkflowStarted(walkthroughModeEnum, startedFromEnum, _snagitProcess);
			_walkthroughMode = walkthroughModeEnum;
			//If you have a walkthrough that needs to start in Editor, subscribe to render event
			if (_snagitProcess == SnagitProcess.Capture &&
			    !WalkthroughCanStartInCapture() && 
			    walkthroughModeEnum != OnboardingEnum.None)
			{
				// Tours whose first step lives in the editor let capture render first, then hand
				// over from OnCaptureWindowRenderedOnStart.
				Application.Current.MainWindow.ContentRendered += OnCaptureWindowRenderedOnStart;
			}
			// Set before the None check so ExitWorkflow sees an active tour.
			IsWorkflowActive = true;
			if (walkthroughModeEnum == OnboardingEnum.None)
			{
				ExitWorkflow();
				return;
			}
			_workflowStartedFrom = startedFromEnum;

			//This will reset the Previous Coachmark
			ResetManager();

			// Removing before adding keeps a single subscription across repeated starts.
			_spotlightVm.SpotlightDeactivated -= OnSpotlightDeactivated;
			_spotlightVm.SpotlightDeactivated += OnSpotlightDeactivated;

			_spotlightVm?.ShowSpotlight(false);
			_spotlightVm?.MakeSpotlightTopmost();

			//BackgroundWorker in case we have to wait for Editor to start
			if (CheckForCoachmarksInOtherProcess() && 
			    _cmInteropMessenger != null && 
			    !_cmInteropMessenger.CheckIsOtherProcessRunning(_snagitProcess))
			{
				// The wait window is modal; ShowDialog blocks here until the worker's completion
				// handler closes it and finishes the start.
				PreparingForTourWindow msgBox = new PreparingForTourWindow();
				BackgroundWorker worker = new BackgroundWorker();
				worker.DoWork += (_, _) =>
				{
					_cmInteropMessenger.StartOtherAppIfNotRunning();
				};
				worker.RunWorkerCompleted += (_, _) =>
				{
					msgBox.Close();
					FinishStartWorkflow();
				};
				worker.RunWorkerAsync();
				// With no spotlight the dialog is never shown, but FinishStartWorkflow still runs
				// when the worker finishes.
				if(_spotlightVm != null)
				{
					msgBox.ShowDialog(_spotlightVm.ParentWindowHandle);
				}
			}
			//App is ready, so we don't need to show the Please Wait window and display the first Coachmark immediately
			else
			{
				Application.Current.Dispatcher.Invoke(() =>
				{
					FinishStartWorkflow();
				});
			}
		}

		private void FinishStartWorkflow()
		{
			// A mode with no popups in this process only tells the other process the tour is
			// active; its first step is shown there.
			if (_coachmarkDictionary != null && _coachmarkDictionary.ContainsKey(_walkthroughMode))
			{
				if (_snagitProcess == SnagitProcess.Editor)
				{
					_coachmarkVm.WorkflowStartedFromEditor = true;
				}
				PrepareForStart();
				// Throws if the index is past the end of the list.
				_currentCoachMark = _coachmarkDictionary[_walkthroughMode].ElementAt(_currentCoachmarkIndex);
				_currentCoachMark.PrepareToOpenCurrentStep();
				_spotlightVm.MakeSpotlightNotTopmost();
				_currentCoachMark.IsOpen = true;
				_spotlightVm.SpotlightForPathStep(_walkthroughMode, _currentCoachMark.StepIndex);
				_spotlightVm.ActivateSpotlightWindow();
			}
			else
			{
				// Lets pending UI messages run for 200 before the spotlight drops topmost.
				UIMessageProcessor.ProcessUIMessages(200);
				_spotlightVm.MakeSpotlightNotTopmost();
			}
			_cmInteropMessenger?.SendWorkflowActive(true);
			_spotlightVm.ResetKeyDownHandler();
		}

		public void ContinueWorkflow()
		{
			_spotlightVm.SpotlightDeactivated -= OnSpotlightDeactivated;
			_spotlightVm.SpotlightDeactivated += OnSpotlightDeactivated;
			_spotlightVm.ClearSpotlight();
			_spotlightVm.MakeSpotlightTopmost();

			// Arriving here with no current popup means the tour started in the other process.
			if (_currentCoachMark == null)
			{
				//If The App is Not Editor and the starting Walkthrough is visualDocs, that means the first step is for Editor App, but Capture has to forward it.
				//So since You don't have a current CoachMark but the App has been asked to continue, we know this is the second Coachmark
				if (!_coachmarkVm.WorkflowStartedFromEditor && WalkthroughCanStartInCapture())
				{
					_currentCoachmarkIndex++;	
				}
				_currentCoachMark = _coachmarkDictionary[_walkthroughMode].ElementAt(_currentCoachmarkIndex);
				if (_snagitProcess == SnagitProcess.Editor && _currentCoachMark.StepIndex == 1)
				{
					_coachmarkVm.WorkflowStartedFromEditor = true;
				}
			}
			else
			{
				SortCMDictionary();
				_currentCoachMark.Close();
				_currentCoachMark.PrepareForNextStep();
				_currentCoachmarkIndex++;
				_currentCoachMark = _coachmarkDictionary[_walkthroughMode].ElementAt(_currentCoachmarkIndex);
				// CurrentStep still holds the previous popup's step here, so the new popup's step is
				// compared.
				if (_currentCoachMark.StepIndex == _walkthroughModeInfo[_walkthroughMode])
				{
					_coachmarkVm.IsLastStep = true;
				}
			}

			// The popup must be prepared and opened before the spotlight is placed on its step's
			// target and activated.
			_coachmarkVm.CurrentStep = _currentCoachMark.StepIndex;
			_currentCoachMark.PrepareToOpenCurrentStep();
			_spotlightVm.MakeSpotlightNotTopmost();
			_currentCoachMark.IsOpen = true;

			_spotlightVm.SpotlightForPathStep(_walkthroughMode, _currentCoachMark.StepIndex);
			_spotlightVm.ActivateSpotlightWindow();
			_spotlightVm.ResetKeyDownHandler();
		}

		public void ExitWorkflowCommandHandler()
		{
			//Getting here means its an Editor walkthrough
			//We are the ones that chose to exit, so reset CoachmarkManager, don't do anything else
			if (_walkthroughMode == OnboardingEnum.None)
			{
				ResetManager();
				return;
			}

			// _currentCoachMark.StepIndex is read without a null check, so this throws when no
			// popup is current.
			_coachmarkAnalytics?.TrackCustomEventExitedTour(_walkthroughMode, _currentCoachMark.StepIndex, _currentCoachMark?.StepIndex == _endingCoachmark?.StepIndex, _snagitProcess, HasLostFocusDuringTour, _coachmarkVm.WorkflowStartedFromEditor, false);
			ExitWorkflow();
		}

		public void ExitWorkflow(bool commandCameFromOtherApp = false)
		{
			// Guards against re-entry, since closing the spotlight and messaging the other app can
			// call back into this method.
			if (_closing) return;
			_closing = true;
			_spotlightVm.SpotlightDeactivated -= OnSpotlightDeactivated;
			//We Close the Spotlight Window here, so when the code inevitably causes a focus change it doesn't show a popup
			_spotlightVm.CloseSpotlight();
			_coachmarkVm.FinalButtonText = SnagitCommonDotNetRes.Resources.Ok;
			_coachmarkVm.ShowProgress = false;
			if (commandCameFromOtherApp &&
			    _snagitProcess == SnagitProcess.Editor)
			{
				//We received a command to exit due to the other proc losing focus
				ShowFinalCoachmark();
				IsWorkflowActive = false;
				_cmInteropMessenger?.SendWorkflowActive(false);
			}
			else if (commandCameFromOtherApp && _snagitProcess == SnagitProcess.Capture)
			{
				ResetManager();
			}
			else if (_snagitProcess == SnagitProcess.Editor)
			{
				if (_coachmarkVm.IsLastStep)
				{
					ResetManager();
				}
				else if (HasLostFocusDuringTour)
				{
					_currentCoachMark?.PrepareForExit();
					_currentCoachMark?.Close();
				}
				else
				{
					ShowFinalCoachmark();
				}
			}
			else if (_snagitProcess == SnagitProcess.Capture)
			{
				ResetManager();
			}

			// Only the process that started the exit tells the other one; the receiver does not
			// echo it back.
			if (!commandCameFromOtherApp)
			{
				if (!HasLostFocusDuringTour)
				{
					_cmInteropMessenger?.ForegroundEditor();
				}
				_cmInteropMessenger?.SendEndWorkflow(HasLostFocusDuringTour);
			}
			_closing = false;
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Swaps the open popup for the ending popup; when focus was lost it shows the regain-focus
		/// text instead of the completion text.
		/// </summary>
		private void ShowFinalCoachmark()
		{
			_spotlightVm.CloseSpotlight();

			if (_endingCoachmark == null)
			{
				return;
			}
			_currentCoachMark?.PrepareForExit();
			_currentCoachMark?.Close();
			// Reaching the ending popup before the last step counts as exiting early; after losing
			// focus this is cleared below.
			_coachmarkVm.ExitedEarly = !_coachmarkVm.IsLastStep;
			_currentCoachMark = _endingCoachmark;
			_currentCoachMark.PrepareToOpenCurrentStep();
			_coachmarkVm.IsLastStep = true;
			if (HasLostFocusDuringTour)
			{
				_coachmarkVm.ExitedEarly = false;
				_coachmarkVm.ShowProgress = false;
				_coachmarkVm.FinalButtonText = SnagitCommonDotNetRes.Resources.Ok;
				_currentCoachMark.StepTitleText = SnagitCommonDotNetRes.Resources.RegainFocusAfterLeavingCoachmarkTitle;
				_currentCoachMark.StepBodyText = SnagitCommonDotNetRes.Resources.RegainFocusAfterLeavingCoachmarkBody;
			}
			_currentCoachMark.IsOpen = true;
		}

		/// <summary>
		/// Does nothing while no popup is current, so the ending-popup text and lost-focus flag are
		/// only restored for a tour that was running.
		/// </summary>
		private void ResetManager()
		{
			if (_currentCoachMark == null)
			{
				return;
			}
			_currentCoachMark.Close();
			_coachmarkVm.CurrentStep = 1;
			_currentCoachmarkIndex = 0;
			_currentCoachMark = null;
			_coachmarkVm.WorkflowStartedFromEditor = false;
			_coachmarkVm.IsLastStep = false;
			_coachmarkVm.ExitedEarly = false;
			// Puts the ending popup back to its completion text after the regain-focus text was
			// shown.
			if (HasLostFocusDuringTour && _endingCoachmark != null)
			{
				_endingCoachmark.StepBodyText = SnagitCommonDotNetRes.Resources.DiscoverMoreCoachMarkText;
				_endingCoachmark.StepTitleText = SnagitCommonDotNetRes.Resources.TourCompleteTitle;
				HasLostFocusDuringTour = false;
			}

			_workflowStartedFrom = WorkflowStartedFrom.StartedFromOtherProcess;

			_spotlightVm.SpotlightDeactivated -= OnSpotlightDeactivated;
		}

		public void NextStep()
		{
			_spotlightVm.ClearSpotlight();
			_spotlightVm.MakeSpotlightTopmost();
			_currentCoachMark.Close();
			_currentCoachMark.PrepareForNextStep();
			//Make sure we are up to date
			SortCMDictionary();

			// The step before the total is the last real one, so Next goes to the ending popup
			// instead. Example: at step 5 of QuickVideo (5 + 1 == 6) the tour is completed.
			if (_currentCoachMark.StepIndex + 1 == _walkthroughModeInfo[_walkthroughMode])
			{
				_coachmarkVm.CurrentStep = _walkthroughModeInfo[_walkthroughMode];
				_coachmarkVm.IsLastStep = true;
				// An editor tour marked as started from the other process is reported as started
				// from the welcome window.
				if (_snagitProcess == SnagitProcess.Editor &&
				    _workflowStartedFrom == WorkflowStartedFrom.StartedFromOtherProcess)
				{
					_workflowStartedFrom = WorkflowStartedFrom.WelcomeWindow;
				}
				_coachmarkAnalytics?.TrackWorkflowCompleted(_walkthroughMode, _workflowStartedFrom);
				ShowFinalCoachmark();
			}
			//If next coachmark isn't in this app, send back
			else if (CheckIfNextElementIsInOtherApp())
			{
				_spotlightVm.SpotlightDeactivated -= OnSpotlightDeactivated;
				_spotlightVm.MakeSpotlightNotTopmost();
				_cmInteropMessenger?.SendContinueWorkflow(_walkthroughMode);
			}
			//Go to next coachmark
			else
			{
				_currentCoachmarkIndex++;
				_currentCoachMark = _coachmarkDictionary[_walkthroughMode].ElementAt(_currentCoachmarkIndex);
				_coachmarkVm.CurrentStep = _currentCoachMark.StepIndex;

				if (_coachmarkVm.CurrentStep == _walkthroughModeInfo[_walkthroughMode])
				{
					_coachmarkVm.IsLastStep = true;
				}


				_spotlightVm.MakeSpotlightNotTopmost();
				_currentCoachMark.PrepareToOpenCurrentStep();
				_currentCoachMark.IsOpen = true;
				_spotlightVm.SpotlightForPathStep(_walkthroughMode, _currentCoachMark.StepIndex);
				_spotlightVm.ActivateSpotlightWindow();
				_spotlightVm.ResetKeyDownHandler();
			}
		}

		/// <summary>
		/// Throws KeyNotFoundException when the current mode has no registered popups.
		/// </summary>
		private void SortCMDictionary()
		{
			_coachmarkDictionary[_walkthroughMode]?.Sort((coachmark1, coachmark2) => coachmark1.StepIndex.CompareTo(coachmark2.StepIndex));
		}

		/// <summary>
		/// The next step is in the other app when this process has no more popups or the next
		/// popup's StepIndex is not exactly one higher. Example: local steps 1, 2, 5 at step 2 hand
		/// off to the other app.
		/// </summary>
		private bool CheckIfNextElementIsInOtherApp()
		{
			if (_coachmarkVm?.IsLastStep == true)
			{
				return false;
			}

			if (_coachmarkDictionary[_walkthroughMode].Count - 1 == _currentCoachmarkIndex)
			{
				return true;
			}

			return _coachmarkDictionary != null && !(_coachmarkDictionary[_walkthroughMode].ElementAt(_currentCoachmarkIndex + 1).StepIndex == _currentCoachMark.StepIndex + 1);
		}

		/// <summary>
		/// Checks if the WalkthroughModeEnum is Quick Video or Full Res, and based on the enum, returns if the first step for it can start in Capture.
		/// Since we know those workflows start Capture first.
		/// </summary>
		/// <returns></returns>
		private bool WalkthroughCanStartInCapture()
		{
			switch (_walkthroughMode)
			{
				case OnboardingEnum.QuickVideo:
				case OnboardingEnum.EnhancedScreenshots:
					return true;
				default:
					return false;
			}
		}
		

		#endregion
		/// <summary>
		/// Runs the messenger call on a worker thread so slow interop does not block the UI;
		/// exceptions raised inside cannot be caught by callers.
		/// </summary>
		public async void StartOtherAppIfNotRunning()
		{
			//We do a task in case the app is already running.
			//Since we are calling Interop messenger on the UI thread, when Interop slowdown happens it can cause the UI to lockup
			await Task.Run(() =>
			{
				_cmInteropMessenger?.StartOtherAppIfNotRunning();
			});
		}
	}
}
