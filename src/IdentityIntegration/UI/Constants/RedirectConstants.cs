namespace SnagitCommonDotNet.IdentityIntegration.UI.Constants
{
	/// <summary>
	/// Redirect target names of the identity windows' help links.
	/// </summary>
	public static class RedirectConstants
	{
		public const string LearnWhereToFindYourSoftwareKeyTarget = Redirect.Redirects.SnagitKeyHelp;
		public const string GetMoreOutOfYourTrialTutorialTarget = "GetMoreOutOfYourTrialTutorial";
	}
}
