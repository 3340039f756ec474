/*
 * Names the windows that IIdentityService.ShowWindow and HideWindow act on; None names no window.
 */
namespace SnagitCommonDotNet.IdentityIntegration
{
	public enum WindowEnum
	{
		None,
		Account,
		Registration,
		SoftwareKey,
		TrialReminder,
		TrialWelcome,
		SignedInWelcome
	}
}
