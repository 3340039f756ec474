namespace SnagitCommonDotNet.IdentityIntegration
{
	/// <summary>
	/// Entry points the product calls to drive identity startup, sign-in and account windows.
	/// </summary>
	public interface IIdentityInterop
	{
		#region Startup definition
		/// <summary>
		/// Initiates product startup. This is an asynchronous call.
		/// </summary>
		/// <returns>
		/// Returns true if the startup was successful; false otherwise.
		/// </returns>
		bool Startup();

		/// <summary>
		/// Shutdown identity and put away chairs.
		/// </summary>
		void Shutdown();
		#endregion

		/// <summary>
		/// This completes the sign in.  It is expected to be called after the sign-in web flow is completed. 
		/// </summary>
		/// <param name="authorizationCode"></param>
		void CompleteAuthentication(string authorizationCode);
		
		/// <summary>
		/// Does an asynchronous call to TSC Service to find out if a survey will be displayed after the nag welcome window is displayed.
		/// </summary>
		void GetSurveyAsync();

		/// <summary>
		/// Sends the user into the sign-in web flow.
		/// </summary>
		void SignInAsync();

		/// <summary>
		/// Starts the sign-in flow again after an earlier attempt did not finish.
		/// </summary>
		void RetrySignIn();

		/// <summary>
		/// Causes Identity to refresh the profile, and makes a server call to do so.  
		/// </summary>
		void RefreshUserProfile();
		
		/// <summary>
		/// Presents the registration window
		/// </summary>
		void ShowRegistrationWindow();
		
		/// <summary>
		/// Presents the trial reminder window.
		/// </summary>
		void ShowTrialReminderWindow();
		
		/// <summary>
		/// Presents the key entry window.
		/// </summary>
		void ShowKeyEntryWindow();
		
		/// <summary>
		/// Starts a background worker which receives TSC sign in status updates for the next ninety seconds
		/// </summary>
		void KeyPollingAsync();

		/// <summary>
		/// Indicates that the machine is currently in an offline state.
		/// </summary>
		bool IsOffline { get; }
		
		/// <summary>
		/// Indicates that the user is signed in to TSC.
		/// </summary>
		bool IsSignedIn { get; }
				
		/// <summary>
		/// True while a sign-in flow is in progress, which is separate from IsSignedIn.
		/// </summary>
		bool SignInActive { get; }
		bool HasAccount { get; }
		/// <summary>
		/// The account values below are read-only snapshots of the current identity.
		/// </summary>
		string AccessToken { get; }
		string UserDisplayName { get; }
		string UserFullName { get; }
		string UserEmail { get; }
		string UserProfilePictureUrl { get; }		
	}
}
