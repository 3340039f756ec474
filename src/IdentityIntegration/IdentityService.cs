/*
 * Wraps the account library's AccountController behind IIdentityService. Initialize builds the
 * controller from the populated model, the injected responders and the current server environment.
 * Until then the controller is null, and each wrapper returns a fixed default: false for account
 * and sign-in checks, true for IsOffline, and empty strings for tokens. The async sign-in wrappers
 * first set flags on the shared model, then run the controller call on the thread pool. Two
 * Convert overloads translate the application's server and window enums into the library's enums.
 */
using System;
using System.Threading.Tasks;
using Identity.Product.Services;
using Identity.Product.Services.Interfaces;
using Identity.Product.UI.Controls;
using Identity.Product.UI.Interfaces;
using SnagitCommonDotNet.ObsaDexServerEnvironment;
using SnagitCommonDotNet.Utilities;
using static ObsaDex.DependencyInjection.Dependency;
using static Identity.Product.Services.AccountController;

namespace SnagitCommonDotNet.IdentityIntegration
{
  public class IdentityService : IIdentityService
  {
    private AccountController _accountController;
    /// <summary>
    /// Only the handle is kept; the controller reads it later through a delegate that returns this
    /// captured value.
    /// </summary>
    private readonly IntPtr _parentWindowHandle;
    private readonly IIdentityModel _model;
    private readonly IAccountListener _listener;
    private readonly IContentProvider _contentProvider;
    private readonly IUserAction _actionResponder;
    private readonly ITrialManager _trialResponder;
    private readonly IUnlocker _unlockResponder;
    private readonly IIdentityController _identityController;
    private readonly IServerEnvironmentManager _serverEnvironmentManager;

    //during testing, Snagit can speculatively set these values
    private IWindowFactory _windowFactory = null;
    /// <summary>
    /// These stay null unless SetTestingInterfaces has run, and are passed to AccountController as
    /// they stand.
    /// </summary>
    private IServerAccess _serverAccess = null;
    private IKeyConveyor _keyConveyor = null;
    private IBrowser _browser = null;
    
    public IdentityService(
      IIdentityModel model,
      IAccountListener listener,
      IContentProvider contentProvider,
      IUserAction actionResponder,
      ITrialManager trialResponder,
      IUnlocker unlockResponder,
      IIdentityController identityController,
      IParentWindowWrapper parentWindowController,
      IServerEnvironmentManager serverEnvironmentManager)
    {
      _model = model;
      _listener = listener;
      _contentProvider = contentProvider;
      _actionResponder = actionResponder;
      _trialResponder = trialResponder;
      _unlockResponder = unlockResponder;
      _identityController = identityController;
      _parentWindowHandle = parentWindowController.Handle;
      _serverEnvironmentManager = serverEnvironmentManager;
    }

    /// <summary>
    /// Has effect only if called before Initialize, because the values are read only when the
    /// controller is constructed.
    /// </summary>
    public void SetTestingInterfaces(IWindowFactory windowFactory,IServerAccess serverAccess,IKeyConveyor keyConveyor,IBrowser browser)
    {
      //during testing, Snagit can speculatively set these values
      _windowFactory = windowFactory;
      _serverAccess = serverAccess;
      _keyConveyor = keyConveyor;
      _browser = browser;
    }

    public void Initialize()
    {
      // The model must be populated first, because its ProductData and UserData are passed into
      // the controller in the next step.
      _model.Populate();

      _accountController = new AccountController(
        _model.ProductData,
        _model.UserData,
        _trialResponder,
        _actionResponder,
        _unlockResponder,
        _listener,
        _contentProvider,
        SignInControl.GlobalSignInControl,
        _windowFactory,
        () => _parentWindowHandle,
        _serverAccess,
        Convert(_serverEnvironmentManager.GetServerEnvironment()),
        _keyConveyor,
        _browser
      );

      // The cached profile is restored before the identity controller is told that initialization
      // has finished.
      _accountController.RestoreUserProfileFromCache();

      _identityController.OnInitialized();
    }

    public bool HasAccount()
    {
      return _accountController?.HasAccount() ?? false;
    }

    public bool IsOffline()
    {
      return _accountController?.IsOffline() ?? true;
    }

    public string GetAccessToken()
    {
      return _accountController?.GetToken(TokenEnum.AccessToken) ?? string.Empty;
    }

    public string GetRefreshToken()
    {
      // Returns an empty string when there is no controller, no full access token, or a null
      // refresh token.
      return _accountController?.GetFullAccessToken()?.RefreshToken ?? string.Empty;
    }

    public async Task SignInAsync()
    {
      // The refusal flag is cleared and the Async type recorded before the work starts, so
      // anything reading the model during sign-in sees this attempt's state.
      _model.SignInRefused = false;
      _model.ActiveSignInType = SignInType.Async;

      // Task.Run unwraps the task returned by the lambda, so this await waits for the sign-in
      // itself to finish, not just for it to start.
      await Task.Run((() => _accountController?.SignInToAccountAsync()));
    }

    public async Task RefreshSignInAsync()
    {
      _model.SignInRefused = false;
      // Same pattern as SignInAsync, but marks the attempt as a refresh.
      _model.ActiveSignInType = SignInType.Refresh;

      await Task.Run((() => _accountController?.RefreshSignInAsync()));
    }

    public bool SignOut(bool signOutOfBrowser)
    {
      return _accountController?.SignOut(signOutOfBrowser) ?? false;
    }

    public bool SignInNeedsRefresh()
    {
      return _accountController?.SignInNeedsRefresh() ?? false;
    }

    public bool IsSignedIn()
    {
      return _accountController?.IsSignedIn() ?? false;
    }

    public void ShowWindow(WindowEnum wnd)
    {

      if (wnd == WindowEnum.TrialWelcome)
      {
        // Welcome mode is recorded and the identity controller is notified before the window is
        // shown.
        _model.ActiveSignInType = SignInType.Welcome;
        _identityController.OnTrialWelcome();
      }
      else if (wnd == WindowEnum.TrialReminder)
      {
        // Signed in and online selects Signout; anything else selects Signin. For example, a
        // signed-in profile that is offline gets Signin.
        _model.ActiveSignInType = _model.UserData.IsSignedIn && !IsOffline() ? SignInType.Signout : SignInType.Signin;
        // With a null container the reminder time is not recorded, but the window is still shown
        // below.
        var appUtils = DependencyContainer?.Resolve<IAppUtilsController>();
        appUtils?.SetLastTrialReminder();
      }
      _accountController?.ShowWindow(Convert(wnd));
    }

    public void HideWindow(WindowEnum wnd)
    {
      _accountController?.HideWindow(Convert(wnd));
    }

    public void ShowStartupWindow()
    {
      // Unlike the other wrappers, this calls the controller directly, so Initialize must have run
      // first.
      _accountController.ShowIdentityWindowAtStartUp();
    }

    public async Task SendKeyAsync()
    {
      await Task.Run((() => _accountController?.SendKeyAsync()));
    }

    public async Task KeyPollingAsync()
    {
      await Task.Run((() => _accountController?.KeyPollingAsync()));
    }

    public async Task GetSurveysWantedAsync()
    {
      await Task.Run((() => _accountController?.GetSurveysWantedAsync()));
    }

    public async Task<bool> SendSurveyAsync(bool optUserIntoEmailMarketing)
    {
      // ConfigureAwait(false) lets the result come back on a pool thread instead of the caller's
      // context.
      return await Task.Run((() => _accountController?.SendSurveyAsync(optUserIntoEmailMarketing))).ConfigureAwait(false);
    }

    public Task CompleteAuthenticationAsync(string authCode)
    {
      // Returns the controller's task directly, without Task.Run.
      return _accountController?.CompleteAuthenticationAsync(authCode);
    }

    public void LoadUserProfile()
    {
      _accountController?.RestoreUserProfileFromCache();
    }

    public void SaveUserProfile()
    {
      _accountController?.CacheUserProfile();
    }

    private ServerEnum Convert(ServerEnvironment serverEnvironment)
    {
      // Dev maps to Beta, Stage to Staging and Live to Prod; any other value throws.
      return serverEnvironment switch
      {
        ServerEnvironment.Dev => ServerEnum.Beta,
        ServerEnvironment.Stage => ServerEnum.Staging,
        ServerEnvironment.Live => ServerEnum.Prod,
        _ => throw new ArgumentOutOfRangeException(),
      };
    }

    private static Identity.Product.Services.WindowEnum Convert(WindowEnum wnd)
    {
      // Each value maps to the library member of the same name; an unlisted value throws with that
      // value attached.
      return wnd switch
      {
        WindowEnum.None => Identity.Product.Services.WindowEnum.None,
        WindowEnum.Account => Identity.Product.Services.WindowEnum.Account,
        WindowEnum.Registration => Identity.Product.Services.WindowEnum.Registration,
        WindowEnum.SoftwareKey => Identity.Product.Services.WindowEnum.SoftwareKey,
        WindowEnum.TrialReminder => Identity.Product.Services.WindowEnum.TrialReminder,
        WindowEnum.TrialWelcome => Identity.Product.Services.WindowEnum.TrialWelcome,
        WindowEnum.SignedInWelcome => Identity.Product.Services.WindowEnum.SignedInWelcome,
        _ => throw new ArgumentOutOfRangeException(nameof(wnd), wnd, null)
      };
    }
  }
}
