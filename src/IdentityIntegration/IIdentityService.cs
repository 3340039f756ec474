using System.Threading.Tasks;

namespace SnagitCommonDotNet.IdentityIntegration
{
	/// <summary>
	/// Service-side identity operations: authentication, tokens, trial keys, surveys and windows.
	/// </summary>
	public interface IIdentityService
	{
		#region Initialize

		void Initialize();

		#endregion

		#region Authentication

		/// <summary>
		/// Indicates whether there is a user account available.
		/// </summary>
		/// <returns>
		/// `true` if there is an account, `false` otherwise.
		/// </returns>
		/// <remarks>
		/// Has account is not the same as signed in. It indicates that the current account has an account stored in the client and that it can be used to authenticate with the backend.
		/// Once authenticated, the sign-in will indicate that the user is signed in.
		/// </remarks>
		bool HasAccount();

		/// <summary>
		/// Indicates whether the machine is in offline mode.
		/// </summary>
		/// <returns>
		/// `true` if the machine is currently in an offline mode. `false` otherwise.
		/// </returns>
		bool IsOffline();

		/// <summary>
		/// Gets the current access token. If the token has expired a new one will be requested.
		/// </summary>
		/// <returns>An access token if it is valid and can be retrieved. `null` otherwise.</returns>
		string GetAccessToken();

		/// <summary>
		/// Gets the refresh token used to authenticate on the backend.
		/// </summary>
		/// <returns>A valid refresh token or `null`.</returns>
		string GetRefreshToken();

		/// <summary>
		/// Begins an asynchronous task to have the user sign-in to TSC web in the default browser.
		/// </summary>
		/// <returns>Void</returns>
		Task SignInAsync();

		/// <summary>
		/// Refreshes an existing sign-in without starting the full browser flow.
		/// </summary>
		Task RefreshSignInAsync();

		/// <summary>
		/// Signs the user out.
		/// </summary>
		/// <param name="signOutOfBrowser"></param>
		/// <returns>
		/// `true` if the signout succeeded, `false` otherwise.
		/// </returns>
		/// <remarks>
		/// Note: This calls back into the sign-in web site and logs out of both the site and the browser.  
		/// It should be used only on a *logical* sign-out, not teardown, when SnagIt is closing.
		/// </remarks>
		bool SignOut(bool signOutOfBrowser);

		/// <summary>
		/// Indicates whether the sign-in state needs to be refreshed.
		/// </summary>
		/// <returns>
		/// `true` if a refresh operation is needed and has been invoked, `false` otherwise.
		/// </returns>
		bool SignInNeedsRefresh();

		/// <summary>
		/// Indicates whether the user is signed in.
		/// </summary>
		/// <returns>
		/// `true` if the user is signed in, `false` otherwise.
		/// </returns>
		bool IsSignedIn();

		#endregion

		/// <summary>
		/// Shows or hides the window for the given WindowEnum value.
		/// </summary>
		void ShowWindow(WindowEnum wnd);

		void HideWindow(WindowEnum wnd);

		#region Trial and subscription nag screens

		/// <summary>
		/// Initiates the displaying of the startup window
		/// </summary>
		void ShowStartupWindow();
		#endregion

		#region Trial and registration

		/// <summary>
		/// Sends the unlock key to the service layer so that the user can unlock their trial.
		/// </summary>
		Task SendKeyAsync();

		/// <summary>
		/// Initiates key polling with the service. 
		/// </summary>
		/// <remarks>
		/// This method asynchronously polls the service to see if the unlock key was successfully entered in a web browser in TSC Web.  
		/// If it was, the method will callback to the controller. It is fire-and-forget.
		/// </remarks>
		Task KeyPollingAsync();

		/// <summary>
		/// Retrieves the survey details from the service.
		/// </summary>
		Task GetSurveysWantedAsync();

		/// <summary>
		/// Sends the survey result to the service.
		/// </summary>
		/// <param name="optUserIntoEmailMarketing"></param>
		/// <returns></returns>
		Task<bool> SendSurveyAsync(bool optUserIntoEmailMarketing);

		#endregion

		#region Authentication
		/// <summary>
		/// Initiate the "complete sign in" workflow of the sign-in control.
		/// </summary>
		/// <param name="authCode"></param>
		/// <returns>Void</returns>
		Task CompleteAuthenticationAsync(string authCode);
		#endregion

		#region Manage user profile

		/// <summary>
		/// The profile must be loaded before user data is read, and saved to persist any changes.
		/// </summary>
		void LoadUserProfile();

		void SaveUserProfile();
		#endregion
	}
}
