/*
 * Decides whether to show the first-run survey and the onboarding welcome, and keeps an open
 * survey window in step with sign-in and with the parent window closing.
 * ShowOnboardingWindowsIfNeeded checks the survey first, then the welcome. OnSignedIn syncs survey
 * answers to the remote store and closes the survey window if it is no longer needed. Every
 * dependency comes through a Get method, which uses the injected field when present and otherwise
 * resolves from the container.
 */
using SnagitCommonDotNet.Licensing;
using SnagitCommonDotNet.Registry;
using System.Linq;
using System.Windows;
using SnagitCommonDotNet.FeatureSwitch;
using SnagitCommonDotNet.IUE;
using SnagitCommonDotNet.Utilities;
using static ObsaDex.DependencyInjection.Dependency;
using Unity;
using SnagitCommonDotNet.Survey;
using SnagitCommonDotNet.Survey.Model;
using SnagitCommonDotNet.Survey.Utils;

namespace SnagitCommonDotNet.IdentityIntegration
{
  public class IdentitySignInContext : IIdentitySignInContext
  {
    private const string SurveysJsonFile = "JtbdSurvey.json";

    private readonly ISurveyPersistence _surveyPersistence;
    private IParentWindowWrapper _parentWindowWrapper;
    private readonly ILicensingWrapperController _licensingController;
    private readonly IAppUtilsController _appUtilsController;
    private readonly ISurveyLoader _surveyLoader;
    private readonly IRegistryConfig _registry;
    private readonly IOnboardingWindowVm _onboardingWindowVm;
    private readonly IFeatureSwitch _featureSwitch;
    private ISurveyWindowVm SurveyWindowVm { get; set; }
    private bool _isSurveyInProgress;
    private bool IsSignedIn { get; set; }

    /// <summary>
    /// Marked as the injection constructor, so the container uses this form. All fields then stay
    /// null, and every dependency comes from the Get methods.
    /// </summary>
    [InjectionConstructorAttribute]
    public IdentitySignInContext() { }

    public IdentitySignInContext(ISurveyPersistence surveyPersistence, IParentWindowWrapper parentWindowWrapper, ILicensingWrapperController licensingController, IAppUtilsController appUtilsController, ISurveyLoader surveyLoader, ISurveyWindowVm surveyWindowVm, IRegistryConfig registry, IOnboardingWindowVm onboardingWindowVm, IFeatureSwitch featureSwitch)
    {
      _surveyPersistence = surveyPersistence;
      _parentWindowWrapper = parentWindowWrapper;
      // Subscribed here so the survey window is force-closed before the parent closes.
      // GetWindowWrapper returns this wrapper without subscribing again.
      _parentWindowWrapper.WindowBeforeClosing += (_, __) => OnParentWindowBeforeClosing();
      _licensingController = licensingController;
      _appUtilsController = appUtilsController;
      _surveyLoader = surveyLoader;
      _registry = registry;
      SurveyWindowVm = surveyWindowVm;
      _onboardingWindowVm = onboardingWindowVm;
      _featureSwitch = featureSwitch;
    }

    public void OnSignedIn()
    {
      IsSignedIn = true;
      if (SurveyWindowVm != null)
      {
        SurveyWindowVm.IsSignedIn = IsSignedIn;
      }
      GetSurveyPersistence().SyncToRemote();
      // IsSurveyNeeded is called with its defaults here, so it checks the non-trial survey set.
      if (SurveyWindowVm != null && !IsSurveyNeeded())
      {
        ForceCloseSurveyWindow();
      }
    }

    public bool ShowOnboardingWindowsIfNeeded(bool isRegistered)
    {
      ShowSurveyIfNeeded(isRegistered);
      var surveyVm = SurveyWindowVm;
      // Only a trial-mode survey closed with Skip returns false; in that case the welcome is not
      // shown and the view model is kept.
      if (surveyVm != null && SurveyWindowVm.TrialMode && surveyVm.WindowResult ==
        Survey.SurveyWindowVm.ExitMode.Skip)
      {
        return false;
      }
      
      //we can clear the survey once it has been seem at all in any mode
      SurveyWindowVm = null;
      ShowOnboardingWelcomeIfNeeded();
      return true;
    }

    public bool IsSurveyInProgress()
    {
      return _isSurveyInProgress;
    }

    private void ShowSurveyIfNeeded(bool isRegistered)
    {
      // Registered users get the non-trial survey set, and unregistered users get the trial set.
      var isTrialMode = !isRegistered;
      var surveys = GetSurveyLoader().LoadSurveys(SurveysJsonFile, isTrialMode);
      if(!IsSurveyNeeded(surveys, isTrialMode))
        return;
      
      SurveyWindowVm = GetSurveyWindowVm();

      var windowWrapper = GetWindowWrapper();
      // If the view model or the parent window wrapper is missing, nothing is shown.
      if(SurveyWindowVm == null || windowWrapper == null)
        return;
      SurveyWindowVm.TrialMode = isTrialMode;
      SurveyWindowVm.IsSignedIn = IsSignedIn;
      SurveyWindowVm.SurveyQuestions = surveys;
      // True only for a registered user without a business licence. In trial mode the
      // short-circuit means the licence info is never read.
      SurveyWindowVm.CanSaveRegKeyTypeToCloud = !(isTrialMode || GetLicensingWrapperController().GetLicenseInfo().IsBusinessLicense);

      // The flag is true only while ShowWindow runs, and IsSurveyInProgress reports it to other
      // callers.
      _isSurveyInProgress = true;
      SurveyWindowVm.ShowWindow(windowWrapper.Handle);
      _isSurveyInProgress = false;
    }

    private bool IsSurveyNeeded(Survey.Model.Survey[] surveys = null, bool isTrialMode = false)
    {
      var isSurveyAllowed = GetRegistryConfig().GetValue(BoolItem.AllowSurvey);
      if (!isSurveyAllowed)
      {
        return false;
      }

      var appController = GetAppUtilsController();
      if (appController.IsBetaActive())
      {
        return false;
      }

      if (surveys == null)
      {
        var loader = GetSurveyLoader();
        surveys = loader.LoadSurveys(SurveysJsonFile, isTrialMode);
      }

      var surveyPersistence = GetSurveyPersistence();
      // The checks run in order: registry switch, then beta, then the questions. A null list
      // counts as needed, and so does an empty one because All is true on no items. A single
      // answered or skipped question makes the survey not needed.
      return surveys?.All(x => !surveyPersistence.IsQuestionAnswered(x.Id) && !surveyPersistence.IsQuestionSkipped(x.Id)) ?? true;
    }

    private void OnParentWindowBeforeClosing()
    {
      ForceCloseSurveyWindow();
    }

    private void ForceCloseSurveyWindow()
    {
      // Closes only the first open SurveyWindow. With no current Application, or no such window,
      // this does nothing.
      var surveyWindow = Application.Current?.Windows.OfType<Survey.SurveyWindow>().FirstOrDefault();
      if(surveyWindow == null)
        return;
      surveyWindow.CloseForced();
    }

    private IParentWindowWrapper GetWindowWrapper()
    {
      if (_parentWindowWrapper != null)
      {
        return _parentWindowWrapper;
      }
      // Reached only after the parameterless constructor, so the wrapper is resolved and
      // subscribed here once.
      var windowWrapper = DependencyContainer.Resolve<IParentWindowWrapper>();
      windowWrapper.WindowBeforeClosing += (_, __) => OnParentWindowBeforeClosing();
      // Kept, so that later calls neither resolve nor subscribe again.
      return _parentWindowWrapper = windowWrapper;
    }

    private void ShowOnboardingWelcomeIfNeeded()
    {
      if (GetRegistryConfig().GetValue(BoolItem.OnboardingWelcomeStarted))
        return;

      ILicensingWrapperController licensingController = GetLicensingWrapperController();
      if (!licensingController.GetTrialInfo().IsRegistered)
      {
        // An unregistered user sees the welcome only on an untouched, unextended trial. With 30
        // evaluation days, 30 days left shows it, while 29 left or an extended trial returns
        // early.
        if (licensingController.GetTrialInfo().DaysToExpiration < licensingController.GetTrialInfo().EvaluationDaysInTrial
          || licensingController.GetTrialInfo().IsExtendedTrial)
        {
          return;
        }
      }

      // The wrapper is only checked for presence; the welcome window is opened without its handle.
      var windowWrapper = GetWindowWrapper();
      if (windowWrapper == null)
        return;

      GetOnboardingWindowVm().ShowWindow();
    }

    private ILicensingWrapperController GetLicensingWrapperController()
    {
      // This Get method and those below resolve again on every call when the field is null; only
      // GetWindowWrapper keeps what it resolves.
      return _licensingController ?? DependencyContainer.Resolve<ILicensingWrapperController>();
    }

    private IAppUtilsController GetAppUtilsController()
    {
      return _appUtilsController ?? DependencyContainer.Resolve<IAppUtilsController>();
    }

    private ISurveyLoader GetSurveyLoader()
    {
      return _surveyLoader ?? DependencyContainer.Resolve<ISurveyLoader>();
    }

    private ISurveyPersistence GetSurveyPersistence()
    {
      return _surveyPersistence ?? DependencyContainer.Resolve<ISurveyPersistence>();
    }

    private ISurveyWindowVm GetSurveyWindowVm()
    {
      return SurveyWindowVm ?? DependencyContainer.Resolve<ISurveyWindowVm>();
    }

    private IRegistryConfig GetRegistryConfig()
    {
      return _registry ?? DependencyContainer.Resolve<IRegistryConfig>();
    }

    private IOnboardingWindowVm GetOnboardingWindowVm()
    {
      return _onboardingWindowVm ?? DependencyContainer.Resolve<IOnboardingWindowVm>();
    }

    private IFeatureSwitch GetFeatureSwitch()
    {
      return _featureSwitch ?? DependencyContainer.Resolve<IFeatureSwitch>();
    }
  }
}
