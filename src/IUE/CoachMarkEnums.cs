namespace SnagitCommonDotNet.IUE
{
	/// <summary>
	/// We want to capture how the onboarding workflow was started
	/// </summary>    
	public enum WorkflowStartedFrom
	{
		/// <summary>
		/// Records where the onboarding workflow was launched from, for analytics.
		/// </summary>
		DiscoveryHub,
		WelcomeWindow,
		StartedFromOtherProcess
	}

	/// <summary>
	/// The type of Walkthrough that we're running.
	/// </summary>
	public enum OnboardingEnum
	{
		/// <summary>
		/// Default is zero, so an unset value means Default, not None.
		/// </summary>
		Default = 0,
		None,
		EnhancedScreenshots,
		QuickVideo,
		VisualDocs,
	}
}
