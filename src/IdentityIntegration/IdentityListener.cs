/*
 * Receives account events from the identity library and fans them out: each handler notifies the
 * identity controller, and sign-in and sign-out also save the user profile and notify the other
 * running process over IPC. Every handler that ends a sign-in attempt resets ActiveSignInType to
 * None as its last step. Other collaborators are resolved from the dependency container when
 * needed, and the licensing controller is resolved lazily.
 */
using Identity.Product.Services.Model;
using Identity.Product.UI.Interfaces;
using System;
using static ObsaDex.DependencyInjection.Dependency;
using SnagitCommonDotNet.Licensing;
using SnagitCommonDotNet.Outputs.Contexts;
using SnagitCommonDotNet.Utilities;

namespace SnagitCommonDotNet.IdentityIntegration
{
	public class IdentityListener : IAccountListener
	{
		public IdentityListener(IIdentityController identityController, IIdentityModel model)
		{
			_identityController = identityController;
			_model = model;
			_lazyLicensingController = new Lazy<ILicensingWrapperController>(() => DependencyContainer.Resolve<ILicensingWrapperController>());
		}

		public void OnSignInAuthenticated()
		{
			_identityController.OnSignInAuthenticated();
		}

		public void OnSignedIn()
		{
			var appUtilsController = DependencyContainer?.Resolve<IAppUtilsController>();

			// The key is sent only for a registered user; when the app utilities cannot be
			// resolved, the dialog check defaults to allowed.
			if (_model.UserData?.IsRegistered ?? false)
			{
				if (appUtilsController?.AllowRegistrationDialog() ?? true)
				{
					var identityService = DependencyContainer?.Resolve<IIdentityService>();
					identityService?.SendKeyAsync();
				}
			}

			SendSignInStatusChangeToOtherProcess(IPCNotificationData.IpcSignInNotificationData);
			// The Refresh flag is read here, before ActiveSignInType is reset at the end of this
			// method.
			_identityController.OnSignedIn(_model.UserData?.User?.DisplayName, _model.UserData?.User?.ProfilePictureUrl, _model.ActiveSignInType == SignInType.Refresh);
			var signInContext = DependencyContainer?.Resolve<IIdentitySignInContext>();
			signInContext?.OnSignedIn();
			var pluginSignInContext = DependencyContainer?.Resolve<IPluginSignInContext>();
			pluginSignInContext?.OnSignedIn();
			_model.ActiveSignInType = SignInType.None;
		}

		public void OnSignedOut()
		{
			SendSignInStatusChangeToOtherProcess(IPCNotificationData.IpcSignOutNotificationData);
			_identityController.OnSignedOut();
			// Only subscription licenses are returned on sign-out; null license info leaves the
			// license untouched.
			if (_lazyLicensingController.Value.GetLicenseInfo()?.LicenseType == LicenseType.Subscription)
			{
				_lazyLicensingController.Value.ReturnLicense();
			}
			_model.ActiveSignInType = SignInType.None;
		}

		public void OnSignInCanceled()
		{
			_identityController.OnSignInCanceled();
			_model.ActiveSignInType = SignInType.None;
		}

		public void OnSignInError(string message)
		{
			_identityController.OnSignInError(message);
			_model.ActiveSignInType = SignInType.None;
		}

		public void OnSignInRefused()
		{
			_identityController.OnSignInRefused();
			// A null UserData satisfies neither comparison, so it only sets SignInRefused.
			if (_model.UserData?.IsRegistered == false || _model.UserData?.TrialIsStarted == false)
			{
				_model.SnagitIsClosing = true;
			}
			_model.SignInRefused = true;
			_model.ActiveSignInType = SignInType.None;
		}

		public void OnSurveysReceived()
		{
			var response = string.Empty;

			// Only the first answer of a survey named exactly "trial" (an ordinal, case-sensitive
			// match) is forwarded; otherwise the controller receives an empty string.
			if (_model.UserData?.Survey?.SurveyResponses != null
				&& _model.UserData.Survey.SurveyResponses.Count > 0
				&& string.Equals(_model.UserData.Survey.Name, "trial", StringComparison.Ordinal))
			{
				response = _model.UserData.Survey.SurveyResponses[0]?.AnswerText ?? string.Empty;
			}

			_identityController.OnSurveysReceived(response);
		}

		public void OnScopeMismatch(bool clientMismatch, bool cachedMismatch)
		{
		}

		public void OnStartedTrial()
		{
			var appUtilsController = DependencyContainer?.Resolve<IAppUtilsController>();
			// The reminder timestamp is set before the licensing trial starts.
			appUtilsController?.SetLastTrialReminder();
			_lazyLicensingController.Value.StartTrial();
		}

		#region Privates

		private static void SendSignInStatusChangeToOtherProcess(IPCNotificationData data)
		{
			// The profile is saved before the other process is notified.
			var identityService = DependencyContainer?.Resolve<IIdentityService>();
			identityService?.SaveUserProfile();
			var dotNetAppUtils = DependencyContainer?.Resolve<IDotNetAppUtils>();
			// Common counts as Capture; an unresolved utilities object gives null, which falls to
			// the default arm and throws.
			var snagitProcess = dotNetAppUtils?.ApplicationType() switch
										{
											ApplicationType.Common => SnagitProcess.Capture,
											ApplicationType.Capture => SnagitProcess.Capture,
											ApplicationType.Editor => SnagitProcess.Editor,
											_ => throw new ArgumentOutOfRangeException(),
										};
			var ipcNotifyController = DependencyContainer?.Resolve<IIPCNotifyController>();
			if (ipcNotifyController is null)
			{
				return;
			}
			// The running check names this process's own kind, and the notification goes to the
			// opposite kind; the method returns silently if IPC is unavailable or no other process
			// runs.
			if (ipcNotifyController.IsOtherProcessRunning(snagitProcess) == false)
			{
				return;
			}
			var process = snagitProcess switch
							{
								SnagitProcess.Capture => SnagitProcess.Editor,
								SnagitProcess.Editor => SnagitProcess.Capture,
								_ => throw new ArgumentOutOfRangeException(),
							};
			// The notification data enum is sent as its integer value, with default parameters.
			ipcNotifyController.SendIPCNotify(process, IPCNotifyWhich.ipcIdentitySignInStatusChanged, (int)data, new SendIPCNotifyParameters());
		}

		#endregion

		private readonly IIdentityController _identityController;
		private readonly IIdentityModel _model;
		private Lazy<ILicensingWrapperController> _lazyLicensingController;
	}
}
