/*
 * Contract for showing the onboarding window and starting a tour in a given walkthrough mode.
 */
namespace SnagitCommonDotNet.IUE
{
	public interface IOnboardingWindowVm
	{
		void ShowWindow();
		void StartTour(OnboardingEnum walkthroughMode);
	}
}
