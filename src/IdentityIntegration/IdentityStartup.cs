/*
 * Runs the identity part of application start-up. It returns false only when trial info is
 * missing, a passive-licence trial has expired, or the model reports closing after a window. In an
 * unapproved beta or an unexpired limited mode it skips everything. Otherwise it initializes the
 * identity service and picks one start-up path from the licence state, the capture count and
 * whether another process of the same kind is running. Later branches are checked only if no
 * earlier one returned.
 */
using System;
using System.Windows;
using SnagitCommonDotNet.Licensing;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.MessageBoxes;

namespace SnagitCommonDotNet.IdentityIntegration
{
  public class IdentityStartup : IIdentityStartup
  {
    private readonly IIdentityService _identityService;
    private readonly IIdentityModel _model;
    private readonly IIdentityController _identityController;
    private readonly IIdentitySignInContext _surveySignInContext;
    private readonly IDotNetAppUtils _application;
    private readonly IAppUtilsController _appController;
    private readonly ISharedAppConfigController _sharedAppController;
    private readonly ILicensingWrapperController _licensingController;
    private readonly IIPCNotifyController _ipcNotifyController;
    private readonly IMessageBoxFactory _messageBoxFactory;

    public IdentityStartup(
      IIdentityService identityService,
      IIdentityModel model,
      IIdentityController identityController,
      IIdentitySignInContext surveySignInContext,
      IDotNetAppUtils application,
      IAppUtilsController appController,
      ISharedAppConfigController sharedAppController,
      ILicensingWrapperController licensingController,
      IIPCNotifyController ipcNotifyController,
      IMessageBoxFactory messageBoxFactory)
    {
      _identityService = identityService;
      _model = model;
      _identityController = identityController;
      _surveySignInContext = surveySignInContext;
      _application = application;
      _appController = appController;
      _sharedAppController = sharedAppController;
      _licensingController = licensingController;
      _ipcNotifyController = ipcNotifyController;
      _messageBoxFactory = messageBoxFactory;
    }

    public bool Run()
    {
      bool OtherProcessSignedIn()
      {
        _identityService.LoadUserProfile();
        return _identityService.IsSignedIn();
      }

      // && binds tighter than ||, so this means a beta without identity allowed, or a limited mode
      // that has not expired.
      if (_appController.IsBetaActive() && !_appController.AllowIdentityInBeta() 
        || _appController.LimitedModeOnAndNotExpired())
      {
        //avoid any interference from Identity.  we REALLY don't want to show a registration
        //window if we are running with unified builds and *just* captured something via the cli
        _sharedAppController.SetRegistrationWindowShown(false);
        return true;  //return tru and let Snagit continue on uninterrupted, as if Identity did not exist at all
      }

      //during this call to INitialize() in Identity, we *might* call BeginSignIn(),
      //and  *will* call SignInToAccount() if User had previously been signed in.
      _identityService.Initialize();


      SnagitTrialInfo trialInfo = _licensingController.GetTrialInfo();
      if (trialInfo == null) return false;

      // An active beta counts as registered for every check below.
      bool isRegistered = trialInfo.IsRegistered || _appController.IsBetaActive();
      bool captureCount = _sharedAppController.CaptureCount() > 0;
      bool snagitNeedsWelcomeDialog = !_model.UserData.HasAccount;
      // The trial welcome is for an unregistered user with no account who has never captured.
      bool welcomeIsNeeded = !isRegistered && snagitNeedsWelcomeDialog && !captureCount;

      bool  UsePassiveLicensing() => _licensingController.UsePassiveLicensing();
      var passiveLicensed = UsePassiveLicensing();

      // Passive licensing decides on its own. Registered returns true at once; an expired trial
      // shows a message and returns false; otherwise the remaining days are shown, for example 5
      // as "5", and start-up continues.
      if (passiveLicensed)
      {
        var passiveLicensedAndRegistered = isRegistered;
        if (passiveLicensedAndRegistered)
        {
          return true;
        }

        var passiveLicensedButTrialExpired = trialInfo.IsExpired;
        if (passiveLicensedButTrialExpired)
        {
          _messageBoxFactory.ShowMessageBox(MessageBoxType.PassiveLicenseInvalidTrialExpired);
          return false;
        }

        var passiveLicensedWithDaysRemainingOnTrial = trialInfo.DaysToExpiration;
        _messageBoxFactory.ShowContextualMessageBox(ContextualMessageBoxType.PassiveLicenseInvalidTrialRemaining, passiveLicensedWithDaysRemainingOnTrial.ToString());
        return true;
      }

      if (welcomeIsNeeded)
      {
        //at this point we just know it is really - definately - no question - a trial-only user
        _sharedAppController.SetRegistrationWindowShown(true);
        _identityService.ShowWindow(WindowEnum.TrialWelcome);
        return true;
      }

      var appKind = _application.ApplicationType();
      // Common and Capture both check for a running Capture process; any other application type
      // throws.
      bool otherIsRunning = _ipcNotifyController.IsOtherProcessRunning(appKind switch
      {
        ApplicationType.Common => SnagitProcess.Capture,
        ApplicationType.Capture => SnagitProcess.Capture,
        ApplicationType.Editor => SnagitProcess.Editor,
        _ => throw new ArgumentOutOfRangeException()
      });

      // Only display the start up window if the trial hasn't started and the running application is not registered.
      if (!trialInfo.IsTrialStarted && !isRegistered)
      {
        _identityService.ShowStartupWindow();
        // If SnagitIsClosing is set once the start-up window returns, Run returns false.
        if (_model.SnagitIsClosing) return false;
      }

      // If the user has not run through the Onboarding welcome, or survey yet, run those.
      if (!captureCount)
      {
        // Onboarding runs for unregistered users, or for registered ones when no other process is
        // running. The result of ShowOnboardingWindowsIfNeeded is not used.
        if (!isRegistered || !otherIsRunning)
        {
          _surveySignInContext.ShowOnboardingWindowsIfNeeded(isRegistered);
          if (this._model.SnagitIsClosing)
          {
            return false;
          }
        }
      }

      // OtherProcessSignedIn is evaluated only when another process is running; it reloads the
      // cached profile before asking whether the user is signed in.
      if (otherIsRunning && OtherProcessSignedIn())
      {
        _identityController.NotifySignInRefresh(_model.UserData?.User?.DisplayName, _model.UserData?.User?.ProfilePictureUrl);
        return true;
      }

      if (_identityService.SignInNeedsRefresh())
      {
        //refresh
        _model.RefreshUserData();
        // The refresh is started without being awaited, so Run returns true while it is still in
        // progress.
        _identityService.RefreshSignInAsync();
        return true;
      }

      // An expired trial shows the start-up window unless the app is hidden; a hidden app shows
      // nothing.
      if (trialInfo.IsExpired && !_appController.IsHidden())
      {
        _sharedAppController.SetRegistrationWindowShown(true);
        _identityService.ShowStartupWindow();
      }
      else if (_appController.IsHidden()) //hide the identity window if the app is already hidden
      {
      }
      else
      {
        //at this point we *might* hold a previously signed-in user... or have a brand new user
        if (_identityService.IsSignedIn())
        {
          // A signed-in user is reported here whether or not a reminder follows.
          _identityController.NotifySignInRefresh(_model.UserData?.User?.DisplayName, _model.UserData?.User?.ProfilePictureUrl);
        }

        if (trialInfo.IsTrialStarted && !isRegistered)
        {
          // Within 24 hours of the last reminder, start-up returns without showing another one.
          if (_licensingController.HasReminderShownInPast24hrs())
          {
            return true;
          }

          // The registration-shown flag is set before the window opens, as on the other paths that
          // show it.
          _sharedAppController.SetRegistrationWindowShown(true);
          _identityService.ShowStartupWindow();
        }
      }

      return true;
    }
  }
}
