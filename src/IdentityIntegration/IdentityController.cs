namespace SnagitCommonDotNet.IdentityIntegration
{
	/// <summary>
	/// Callbacks from the identity layer into the UI for sign-in, trial and key events.
	/// </summary>
	public interface IIdentityController
	{
		/// <summary>
		/// The identity system has been initialized and is ready for use.
		/// </summary>
		void OnInitialized();
		
		/// <summary>
		/// Indicates that identity has been initialized and is ready for use. 
		/// </summary>
		/// <remarks>
		/// This property must be used by anything that wants to ask identity questions,
		/// especially ones which require information from the server.
		/// </remarks>
		bool IsInitialized { get; }

		/// <summary>
		/// This will display the trial welcome message. This is used by the UI thread.
		/// </summary>
		void OnTrialWelcome();

		/// <summary>
		/// This method causes the sign-in control to refresh its profile data
		/// </summary>
		/// <param name="userDisplayName"></param>
		/// <param name="userAvatarUrl"></param>
		void NotifySignInRefresh(string userDisplayName, string userAvatarUrl);	

		/// <summary>
		/// This is called when the user cancels out of the survey
		/// </summary>
		void RefuseTrialSurveyCompletion();

		/// <summary>
		/// Event for when the user has completed a sign-in
		/// </summary>
		/// <param name="userDisplayName"></param>
		/// <param name="userAvatarUrl"></param>
		/// <param name="refresh"></param>
		void OnSignedIn(string userDisplayName, string userAvatarUrl, bool refresh);
		
		/// <summary>
		/// Event for when the user has signed out.
		/// </summary>
		void OnSignedOut();
		
		/// <summary>
		/// Event for when the generating of the S3 authentication code completes successfully
		/// </summary>
		void OnSignInAuthenticated();
		
		/// <summary>
		/// Event for when the user cancels out of the S3 sign-in flow
		/// </summary>
		void OnSignInCanceled();

		/// <summary>
		/// Event for when the S3 sign-in flow fails
		/// </summary>
		/// <param name="message"></param>
		void OnSignInError(string message);

		/// <summary>
		/// Event for when the user has told us that they don't want to sign in
		/// </summary>
		void OnSignInRefused();

		/// <summary>
		/// Event for when the survey result is received from the trial nag welcome.
		/// </summary>
		/// <param name="answerText"></param>
		void OnSurveysReceived(string answerText);

		/// <summary>
		/// This processes the provided key and unlocks Snagit.
		/// </summary>
		/// <param name="key"></param>
		/// <param name="fromServer"></param>
		/// <returns></returns>
		bool UnlockWithKey(string key, bool fromServer);			
	}

	/// <summary>
	/// Context the sign-in flow queries to decide whether onboarding windows or a survey should be
	/// shown.
	/// </summary>
	public interface IIdentitySignInContext
	{
		/// <summary>
		/// Returns whether any onboarding window was shown for the given registration state.
		/// </summary>
		bool ShowOnboardingWindowsIfNeeded(bool isRegistered);
		bool IsSurveyInProgress();
		void OnSignedIn();
	}
}
