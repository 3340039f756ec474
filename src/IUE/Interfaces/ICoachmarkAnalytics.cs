/*
 * Contract for recording analytics about onboarding walkthroughs: when one starts, when it
 * completes, and when the user leaves a tour, with the step reached and several context flags. The
 * start event defaults to the Editor process.
 */
using SnagitCommonDotNet.Utilities;

namespace SnagitCommonDotNet.IUE.Interfaces
{
	public interface ICoachmarkAnalytics
	{
		void TrackWorkflowStarted(OnboardingEnum walkthroughModeEnum, WorkflowStartedFrom workflowStartedFrom,
			SnagitProcess snagitProcess = SnagitProcess.Editor);

		void TrackWorkflowCompleted(OnboardingEnum walkthroughMode, WorkflowStartedFrom workflowStartedFrom);

		void TrackCustomEventExitedTour(OnboardingEnum walkthroughMode, int currentStep, bool isWorkflowComplete,
			SnagitProcess currentProcess, bool lostFocus, bool workflowStartedFromEditor, bool commandCameFromOtherApp = false);
	}
}
