/*
 * Mutable payload for coachmark events whose properties (step count, tour, active and lost-focus
 * flags) are set independently.
 */
using System;

namespace SnagitCommonDotNet.IUE.Coachmarks
{
	public class CoachmarkEventArgs : EventArgs
	{
		public int TotalSteps { get; set; }
		public OnboardingEnum WalkthroughModeEnum { get; set; }
		public bool IsWorkflowActive { get; set; }
		public bool HasLostFocusDuringTour { get; set; }
	}
}
