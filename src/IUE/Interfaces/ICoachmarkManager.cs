/*
 * Contract for running coach-mark walkthroughs. Popups register with it, and a workflow is
 * started, moved on with NextStep, continued or exited, raising TourStarted. The base interface
 * exposes only the active flag, for interop callers.
 */
using System.Windows;

namespace SnagitCommonDotNet.IUE.Interfaces
{
	public interface ICoachmarkManager : ICoachmarkManagerInterop
	{
		event RoutedEventHandler TourStarted;

		void RegisterCoachMark(CoachmarkPopup coachmark);
		void StartWorkflow(OnboardingEnum walkthroughModeEnum, WorkflowStartedFrom workflowStartedFrom);
		void ContinueWorkflow();
		void ExitWorkflow(bool commandCameFromOtherApp = false);
		void NextStep();
		void StartOtherAppIfNotRunning();
	}

	public interface ICoachmarkManagerInterop
	{
		bool IsWorkflowActive { get; set; }
	}
}
