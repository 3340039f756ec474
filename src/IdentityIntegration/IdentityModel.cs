/*
 * Fills the product and user records that the account library reads, using version info, the
 * server environment and the licensing controller. Populate runs three steps in a fixed order:
 * product data (name, icon, cache folder, OAuth2 client and scopes), then licence and trial data,
 * then an emptied survey. RefreshUserData repeats only the licence step. The sign-in flags are
 * plain state that other classes set and read during sign-in and shutdown.
 */
using Identity.Product.Services;
using Identity.Product.Services.Extensions;
using Identity.Product.Services.Model;
using SnagitCommonDotNet.Licensing;
using SnagitCommonDotNet.ObsaDexServerEnvironment;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.Wrappers;
using System;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using static ObsaDex.DependencyInjection.Dependency;

namespace SnagitCommonDotNet.IdentityIntegration
{
  public class IdentityModel : IIdentityModel
  {
    private const int PRODUCT_SNAGIT = 1;
    private const string IdentitySubFolderName = "Identity";
    private readonly ServerEnvironment _serverEnvironment;
    private readonly IDirectory _directoryHelper;
    private readonly ISnagitPaths _snagitPaths;
    /// <summary>
    /// Resolved from the container on the first use of Value, which is the first PopulateUserData
    /// call, so the licensing controller need not be registered when this object is built.
    /// </summary>
    private Lazy<ILicensingWrapperController> _lazyLicensingController;

    public SignInType ActiveSignInType { get; set; }

    public bool SignInRefused { get; set; }
    
    public bool SnagitIsClosing { get; set; }

    public ProductData ProductData { get; set; } = new ProductData();

    public UserProfile UserData { get; set; } = new UserProfile();


    public IdentityModel(IServerEnvironmentManager serverEnvironmentManager, IDirectory directoryHelper, ISnagitPaths snagitPaths)
    {
      _lazyLicensingController = new Lazy<ILicensingWrapperController>(() => DependencyContainer.Resolve<ILicensingWrapperController>());
      // Read once here, so every later client-identifier choice uses this value.
      _serverEnvironment = serverEnvironmentManager.GetServerEnvironment();
      _directoryHelper = directoryHelper;
      _snagitPaths = snagitPaths;
    }

    public void Populate()
    {
      // Each step returns early on its own if its target record is null, so one missing record
      // does not stop the others.
      PopulateProductData();
      PopulateUserData();

      InitializeSurveyData();
    }

    public void RefreshUserData()
    {
      PopulateUserData();
    }

    private void PopulateProductData()
    {
      var pd = ProductData;
      if (pd == null)
        return;

      pd.Name = "Snagit";
      pd.Version = ProductVersionInfo.MarketingVersionString;
      pd.Icon = BitmapImageUtils.CreateBitmapImageFromUriWithOption("pack://application:,,,/SnagitCommonDotNetRes;component/Images/IdentitySnagitIcon.png", BitmapCreateOptions.DelayCreation);
      pd.AllowKeyPolling = true;
      pd.ShowUninstallInformation = true;
      pd.ProductColors = new ProductData.Colors();

      AssignCacheFolders(pd);

      // The client secret is always empty. The identifier follows the environment read in the
      // constructor, and any value other than Dev, Stage or Live throws
      // ArgumentOutOfRangeException.
      pd.Credentials = new OAuth2Credentials
      {
        ClientSecretKey = string.Empty,
        ClientIdentifier = _serverEnvironment switch
        {
          ServerEnvironment.Dev => "<dev-client-id>",
          ServerEnvironment.Stage => "<stage-client-id>",
          ServerEnvironment.Live => "<live-client-id>",
          _ => throw new ArgumentOutOfRangeException()
        }
      };

      // The scopes are appended to the new Credentials object created just above, so they are
      // never doubled. They cover default access, surveys, feedback, screen-recording media,
      // entitlements and offline (refresh-token) access.
      pd.Credentials.Scopes.AddRange(new List<string>
      {
        ServiceScope.ScopeDefault,
        // Survey
        ServiceScope.SurveyRead,
        ServiceScope.SurveyWrite,
        // Feedback
        ServiceScope.Feedback,
        // Screen recordings
        ServiceScope.FolderRead,
        ServiceScope.FolderWrite,
        ServiceScope.UserRead,
        ServiceScope.MediaSetRead,
        ServiceScope.MediaSetWrite,
        ServiceScope.MediaSetDelete,
        ServiceScope.VideoUploadWrite,
        ServiceScope.VideoUploadRead,
        ServiceScope.MediaRead,
        ServiceScope.MediaDelete,
        // Entitlements
        ServiceScope.EntitlementsRead,
        //scope we need to get refresh tokens
        ServiceScope.OfflineAccess, ServiceScope.Id
      });
    }

    private void PopulateUserData()
    {
      var ud = UserData;
      if (ud == null)
        return;

      LicenseProfile licenseProfile = ud;

      // With no trial info, the user data is left unchanged. With trial info but no licence info,
      // the trial fields are set and License keeps its previous value.
      var trialInfo = _lazyLicensingController.Value.GetTrialInfo();
      if (trialInfo == null)
        return;
      //Identity treats Registered as either 1)having a sloe key or 2)having a cloud entitlement (even if the user does not have an active internet connection).  Snagit simply travels two separate paths, so we will pass a negative signal from Snagit... that Snagit doesn't see a valid slow atm, so for Identity, they don't consider the app reigstered.
      licenseProfile.IsRegistered = trialInfo.IsRegistered;
      licenseProfile.TrialLength = trialInfo.EvaluationDaysInTrial;
      licenseProfile.TrialDaysLeft = trialInfo.DaysToExpiration;
      licenseProfile.TrialIsExtended = trialInfo.IsExtendedTrial;
      licenseProfile.TrialExtensionDays = trialInfo.ExtensionDaysCount;
      ud.TrialIsStarted = trialInfo.IsTrialStarted;

      SnagitLicenseInfo licInfo = _lazyLicensingController.Value.GetLicenseInfo();
      if (licInfo == null)
        return;

      // Trial and Inactive licences map to None. Any other type maps to Company when
      // IsBusinessLicense is set, and to Personal otherwise.
      License.KeyTypeEnum keyType;
      if (licInfo.LicenseType == LicenseType.Trial || licInfo.LicenseType == LicenseType.Inactive)
      {
        keyType = License.KeyTypeEnum.None;
      }
      else
      {
        keyType = licInfo.IsBusinessLicense ? License.KeyTypeEnum.Company : License.KeyTypeEnum.Personal;
      }

      // The key is copied only when the trial info says registered, and is empty otherwise.
      // ProductVersion is MaxVersion as text when it is positive, so 23 gives "23", while 0 or
      // less gives an empty string.
      licenseProfile.License = new License
      {
        Key = licenseProfile.IsRegistered ? licInfo.Key : string.Empty,
        KeyType = keyType,
        KeySource = License.KeySourceEnum.Email,
        ProductId = PRODUCT_SNAGIT,
        ProductVersion = (licInfo.MaxVersion > 0) ? licInfo.MaxVersion.ToString() : ""
      };

    }

    private void InitializeSurveyData()
    {
      var ud = UserData;
      if (ud == null)
        return;

      // A new Survey replaces any earlier one. The null-conditional Clear empties its response
      // list only if that list exists.
      ud.Survey = new Identity.Product.Services.Model.Survey();
      ud.Survey.SurveyResponses?.Clear();
    }

    private void AssignCacheFolders(ProductData pd)
    {
      if (pd == null)
      {
        return;
      }

      // The path is the roaming app-data directory, a space, the major version, then the Identity
      // subfolder. A directory D with major version 23 gives "D 23\Identity".
      string folderPath(int version) => $"{_snagitPaths.AppDataRoamingSnagitDirectory} {version}\\{IdentitySubFolderName}";

      // int.Parse throws FormatException if the major number string is not a plain integer.
      int productVersion = int.Parse(ProductVersionInfo.MarketingMajorNumberString);

      var path = folderPath(productVersion);

      // The folder is created before its path is added, and every call adds another entry to
      // ProfileCacheFolders.
      _directoryHelper.CreateDirectoryIfItDoesntExist(path);

      pd.ProfileCacheFolders.Add(path);
    }
  }
}
