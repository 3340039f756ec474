/*
 * Turns onboarding walkthrough moments into Trackerbird events under the Onboarding group. Starts
 * are routed by origin: welcome-window starts pick an event by tour and by whether Editor or
 * Capture launched it, and every other origin picks a per-tour discovery event. Completions choose
 * between a plain and a "FromTake2" event. Exits send a text payload built from the tour, step and
 * originating process. Tour values the start and completion switches don't list throw
 * ArgumentOutOfRangeException, while a null controller only skips the tracker calls.
 */
using SnagitCommonDotNet.IUE.Interfaces;
using SnagitCommonDotNet.Trackerbird;
using SnagitCommonDotNet.Utilities;
using System;
using System.Text;

namespace SnagitCommonDotNet.IUE.Coachmarks
{
	public class CoachmarkAnalytics : ICoachmarkAnalytics
	{
		private readonly ITrackerbirdController _trackerbirdController;

		public CoachmarkAnalytics(ITrackerbirdController trackerbirdController)
		{
			_trackerbirdController = trackerbirdController;
		}

		/// <summary>
		/// Only WelcomeWindow goes to welcome tracking, and any other origin counts as discovery;
		/// snagitProcess is read only on the welcome path.
		/// </summary>
		public void TrackWorkflowStarted(OnboardingEnum walkthroughModeEnum, WorkflowStartedFrom workflowStartedFrom, SnagitProcess snagitProcess = SnagitProcess.Editor)
		{
			if (workflowStartedFrom == WorkflowStartedFrom.WelcomeWindow)
			{
				TrackWorkflowStartedFromWelcome(walkthroughModeEnum, snagitProcess);
			}
			else
			{
				TrackWorkflowStartedFromDiscovery(walkthroughModeEnum);
			}
		}

		/// <summary>
		/// Discovery has no tour-overview event, so OnboardingEnum.None falls to the default case
		/// and throws here.
		/// </summary>
		private void TrackWorkflowStartedFromDiscovery(OnboardingEnum walkthroughMode)
		{
			switch (walkthroughMode)
			{
				case OnboardingEnum.QuickVideo:
					_trackerbirdController?.TrackEventUnderGroup(TrackerGroup.Onboarding, TrackerEvent.OnboardingStartQVDiscovery);
					break;
				case OnboardingEnum.EnhancedScreenshots:
					_trackerbirdController?.TrackEventUnderGroup(TrackerGroup.Onboarding, TrackerEvent.OnboardingStartESDiscovery);
					break;
				case OnboardingEnum.VisualDocs:
					_trackerbirdController?.TrackEventUnderGroup(TrackerGroup.Onboarding, TrackerEvent.OnboardingStartVDDiscovery);
					break;
				default:
					throw new ArgumentOutOfRangeException(nameof(walkthroughMode), walkthroughMode, null);
			}
		}

		private void TrackWorkflowStartedFromWelcome(OnboardingEnum walkthroughMode, SnagitProcess process)
		{
			var isEditor = process == SnagitProcess.Editor;
			switch (walkthroughMode)
			{
				// None is accepted only on this welcome path, as the tour overview start;
				// discovery and completion throw for it.
				case OnboardingEnum.None: //Tour Overview
					_trackerbirdController?.TrackEventUnderGroup(TrackerGroup.Onboarding, isEditor ? TrackerEvent.OnboardingStartedTourOverviewFromEditor : TrackerEvent.OnboardingStartedTourOverviewFromCapture);
					break;
				case OnboardingEnum.QuickVideo:
					_trackerbirdController?.TrackEventUnderGroup(TrackerGroup.Onboarding, process == SnagitProcess.Editor ? TrackerEvent.OnboardingStartedTourQVFromEditor : TrackerEvent.OnboardingStartedTourQVFromCapture);
					break;
				case OnboardingEnum.EnhancedScreenshots:
					_trackerbirdController?.TrackEventUnderGroup(TrackerGroup.Onboarding, isEditor ? TrackerEvent.OnboardingStartedTourESFromEditor : TrackerEvent.OnboardingStartedTourESFromCapture);
					break;
				case OnboardingEnum.VisualDocs:
					_trackerbirdController?.TrackEventUnderGroup(TrackerGroup.Onboarding, isEditor ? TrackerEvent.OnboardingStartedTourVDFromEditor : TrackerEvent.OnboardingStartedTourVDFromCapture);
					break;
				default:
					throw new ArgumentOutOfRangeException(nameof(walkthroughMode), walkthroughMode, null);
			}
		}

		public void TrackWorkflowCompleted(OnboardingEnum walkthroughMode, WorkflowStartedFrom workflowStartedFrom)
		{
			// A welcome-window start yields the "FromTake2" event, and every other origin yields the
			// plain completion event.
			var startedFromWelcome = workflowStartedFrom == WorkflowStartedFrom.WelcomeWindow;
			switch (walkthroughMode)
			{
				case OnboardingEnum.QuickVideo:
					_trackerbirdController?.TrackEventUnderGroup(TrackerGroup.Onboarding, startedFromWelcome ? TrackerEvent.OnboardingCompletedTourQVFromTake2 : TrackerEvent.OnboardingCompletedTourQV);
					break;
				case OnboardingEnum.EnhancedScreenshots:
					_trackerbirdController?.TrackEventUnderGroup(TrackerGroup.Onboarding, startedFromWelcome ? TrackerEvent.OnboardingCompletedTourESFromTake2 : TrackerEvent.OnboardingCompletedTourES);
					break;
				case OnboardingEnum.VisualDocs:
					_trackerbirdController?.TrackEventUnderGroup(TrackerGroup.Onboarding, startedFromWelcome ? TrackerEvent.OnboardingCompletedTourVDFromTake2 : TrackerEvent.OnboardingCompletedTourVD);
					break;
				default:
					throw new ArgumentOutOfRangeException(nameof(walkthroughMode), walkthroughMode, null);
			}
		}

		public void TrackCustomEventExitedTour(OnboardingEnum walkthroughMode, int currentStep,
			bool isWorkflowComplete,
			SnagitProcess currentProcess, bool lostFocus, bool workflowStartedFromEditor,
			bool commandCameFromOtherApp = false)
		{

			// Nothing is recorded when no tour is set, the tour already finished, or the caller is
			// Capture, so only the Editor reports exits.
			if (walkthroughMode == OnboardingEnum.None || isWorkflowComplete || currentProcess == SnagitProcess.Capture)
			{
				return;
			}
			
			// This flag sets the process label in the payload and whether the converter shifts the
			// step number.
			var startedFromProcess = workflowStartedFromEditor ? SnagitProcess.Editor : SnagitProcess.Capture;
			// Both events carry the same payload text, and lostFocus only chooses the focus-loss
			// event over the plain exit event.
			if (lostFocus)
			{
				_trackerbirdController?.TrackEventUnderGroupText(TrackerGroup.Onboarding, TrackerEvent.OnboardingExitedTourFocus, CustomEventStateToStringConverter(walkthroughMode, currentStep, startedFromProcess));
			}
			else
			{
				_trackerbirdController?.TrackEventUnderGroupText(TrackerGroup.Onboarding, TrackerEvent.OnboardingExitedTour, CustomEventStateToStringConverter(walkthroughMode, currentStep, startedFromProcess));
			}
		}

		

		/// <summary>
		/// Builds the exit payload, for example QuickVideo at step 2 started from Capture gives
		/// "Name of Tour: Quick Video | Step Exited: 3 | Workflow Started From: Capture".
		/// </summary>
		private string CustomEventStateToStringConverter(OnboardingEnum walkthroughMode, int currentStepNumber, SnagitProcess startedFromProcess) 
		{
			StringBuilder stringBuilder = new StringBuilder();
			// Capture-started tours report one step higher than passed in, and Editor-started
			// tours report the step unchanged.
			if(startedFromProcess == SnagitProcess.Capture)
				currentStepNumber++;

			stringBuilder.Append("Name of Tour: ");
			switch (walkthroughMode) 
			{
				case OnboardingEnum.QuickVideo:
					stringBuilder.Append("Quick Video"); 
					break;
				case OnboardingEnum.EnhancedScreenshots:
					stringBuilder.Append("Enhanced Screenshots");
					break;
				case OnboardingEnum.VisualDocs:
					stringBuilder.Append("Visual Docs");
					break;
				// An unlisted tour is labelled "Unknown" rather than throwing, so building the
				// exit payload never fails on the mode.
				default:
					stringBuilder.Append("Unknown");
					break;
			}
			stringBuilder.Append(" | Step Exited: ");
			stringBuilder.Append(currentStepNumber);
			stringBuilder.Append(" | Workflow Started From: ");
			stringBuilder.Append(startedFromProcess.ToString());
			return stringBuilder.ToString();
		}		
	}
}
