/*
 * Exposes identity operations to the rest of the application as a thin facade. Most calls forward
 * to the identity service, while the profile-derived properties read the identity model and
 * replace missing values with empty strings. Startup resolves its startup object from the
 * dependency container on each call.
 */
using static ObsaDex.DependencyInjection.Dependency;

namespace SnagitCommonDotNet.IdentityIntegration
{
	public class IdentityInterop : IIdentityInterop
	{
		public IdentityInterop(IIdentityService identityService, IIdentityModel model)
		{
			_identityService = identityService;
			_model = model;
		}

		public bool Startup()
		{
			// Returns false, without running anything, when the container is missing or nothing is
			// registered.
			var identityStartup = DependencyContainer?.Resolve<IIdentityStartup>();
			if (identityStartup == null)
			{
				return false;
			}
			return identityStartup.Run();
		}

		public void Shutdown()
		{
			_identityService.SaveUserProfile();
		}

		public void CompleteAuthentication(string authorizationCode)
		{
			_identityService.CompleteAuthenticationAsync(authorizationCode);
		}

		public void GetSurveyAsync()
		{
			_identityService.GetSurveysWantedAsync();
		}

		public void SignInAsync()
		{
			_identityService.SignInAsync();
		}

		public void RetrySignIn()
		{
			// Only a Welcome sign-in reopens a window; every other sign-in type is ignored.
			switch (_model.ActiveSignInType)
			{
				case SignInType.Welcome:
					_identityService.ShowWindow(WindowEnum.TrialWelcome);
					break;
			}
		}

		public void RefreshUserProfile()
		{
			_identityService.LoadUserProfile();
			// After reloading, a stored token for a user who is not signed in has its refresh
			// token cleared.
			if (_model.UserData?.Token != null && !_model.UserData.IsSignedIn)
			{
				_model.UserData.Token.RefreshToken = string.Empty;
			}
		}

		public void ShowRegistrationWindow()
		{
			_identityService.ShowWindow(WindowEnum.Registration);
		}

		public void ShowTrialReminderWindow()
		{
			_identityService.ShowWindow(WindowEnum.TrialReminder);
		}

		public void ShowKeyEntryWindow()
		{
			_identityService.ShowWindow(WindowEnum.SoftwareKey);
		}

		public void KeyPollingAsync()
		{
			_identityService.KeyPollingAsync();
		}

		public bool IsOffline
		{
			get
			{
				return _identityService.IsOffline();
			}
		}

		public bool IsSignedIn => _identityService.IsSignedIn();

		public bool SignInActive => _model.ActiveSignInType != SignInType.None;
		public bool HasAccount => _identityService.HasAccount();

		public string AccessToken => _identityService.GetAccessToken();
		public string UserDisplayName => _model.UserData?.User?.DisplayName ?? string.Empty;

		/// <summary>
		/// With no user data this returns a single space, not an empty string.
		/// </summary>
		public string UserFullName => (_model.UserData?.User?.FirstName ?? string.Empty) + " " + (_model.UserData?.User?.LastName ?? string.Empty);
		public string UserEmail => _model.UserData?.User?.EmailAddress ?? string.Empty;
		public string UserProfilePictureUrl => _model.UserData?.User?.ProfilePictureUrl ?? string.Empty;

		private readonly IIdentityService _identityService;
		private readonly IIdentityModel _model;
	}
}
