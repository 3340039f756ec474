/*
 * Paired Send and Receive methods tell the other app to continue or end a walkthrough, or whether
 * a walkthrough is active; another method starts that app if it is not running.
 */
namespace SnagitCommonDotNet.IUE.Interfaces
{
	public interface ICoachmarkInteropMessenger
	{
		void SendContinueWorkflow(OnboardingEnum walkthroughMode);
		void ReceiveContinueCoachMarkWorkflow(OnboardingEnum walkthroughMode);
		void SendEndWorkflow(bool hasLostFocusDuringTour);
		void ReceiveEndWorkflow(bool hasLostFocusDuringTour);
		void StartOtherAppIfNotRunning();
		void SendWorkflowActive(bool isActive);
		void ReceiveWorkflowActive(bool isActive);
	}
}
