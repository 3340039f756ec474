namespace SnagitCommonDotNet.Registry
{
   using Microsoft.Win32;
   using System;

   /// <summary>
   /// Applied to an enum member so the member itself names its registry value, type, default, hive,
   /// key path and roaming flag; each member takes at most one.
   /// </summary>
   [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
   public class ConfigItem : Attribute
   {
      public string Item { get; private set; }
      /// <summary>
      /// Set to 1 by the shorter constructor, so only callers of the long form ever choose another
      /// value.
      /// </summary>
      public int UserDefaultValue { get; private set; }
      public RegistryValueKind ValueType { get; private set; }
      /// <summary>
      /// The value the attribute carries when the registry holds none; its runtime type must match
      /// the enum family, e.g. bool for BoolItem, int for IntItem, string for StringItem.
      /// </summary>
      public object DefaultValue { get; private set; }
      public RegistryKeyRoot Root { get; private set; }

      public RegistryKeyPath Path { get; private set; }
      /// <summary>
      /// True marks a value meant to follow the user between machines; in the items shown only
      /// CaptureCount sets it.
      /// </summary>
      public bool ShouldRoam { get; private set; }

      /// <summary>
      /// The parameter ShouldRoam shares the property's name, so the assignment below needs "this."
      /// to reach the property rather than the parameter.
      /// </summary>
      public ConfigItem(
          string item,
          RegistryValueKind valueType, object defaultValue,
          int userDefaultValue, RegistryKeyRoot root,
          RegistryKeyPath path, bool ShouldRoam)
      {
         Item = item;
         UserDefaultValue = userDefaultValue;
         ValueType = valueType;
         DefaultValue = defaultValue;
         Root = root;
         Path = path;
         this.ShouldRoam = ShouldRoam;
      }

      /// <summary>
      /// Shorter form used by every item shown; it passes 1 as the user default.
      /// </summary>
      public ConfigItem(
          string item, RegistryValueKind valueType,
          object defaultValue, RegistryKeyRoot root,
          RegistryKeyPath path, bool ShouldRoam)
          : this(item, valueType, defaultValue, 1, root, path, ShouldRoam)
      { }
   }

   /// <summary>
   /// Contains items which can be used to get registry configurations.
   /// </summary>
   public enum IntItem
   {
      /// <summary>
      /// The opened snagit count, used to ensure the onboarding dialog shows only for the first 5 times that snagit is opened.
      /// </summary>
      [ConfigItem("OnboardingOpenedCount", RegistryValueKind.DWord, 0,
              RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      OnboardingOpenedCount,

      /// <summary>
      /// The registry value name differs from the member name, so renaming the member is harmless
      /// but renaming the string orphans stored settings.
      /// </summary>
      [ConfigItem("LastOpenDocType", RegistryValueKind.DWord, 1,
          RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      LastOpenDocumentType,

      /// <summary>
      /// Defaults such as 132 here and 253 below are read back whenever the value is absent, so
      /// changing them alters first-run layout for every user.
      /// </summary>
      [ConfigItem("QuickEffectsGalleryHeight", RegistryValueKind.DWord, 132,
          RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      QuickEffectsGalleryHeight,

      /// <summary>
      /// Stored as "UIViewPosX" while the member says capture window; the string is the key that
      /// persists.
      /// </summary>
      [ConfigItem("UIViewPosX", RegistryValueKind.DWord, 0,
        RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      CaptureWindowPosX,

      [ConfigItem("UIViewPosY", RegistryValueKind.DWord, 0,
          RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      CaptureWindowPosY,

      /// <summary>
      /// The only item shown with ShouldRoam set to true.
      /// </summary>
      [ConfigItem("CaptureCount", RegistryValueKind.DWord, 0,
              RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, true)]
      CaptureCount,

      [ConfigItem("QuickStylesHeight", RegistryValueKind.DWord, 253,
            RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      QuickStylesHeight,

      [ConfigItem("OcrResultHeight", RegistryValueKind.DWord, 0,
          RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      OcrResultHeight,

      [ConfigItem("OcrResultWidth", RegistryValueKind.DWord, 0,
          RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      OcrResultWidth,

      /// <summary>
      /// Its default is 2 rather than 0, unlike the other counters and sizes here.
      /// </summary>
      [ConfigItem(
                 "InAppNotificationBannerPreference", RegistryValueKind.DWord, 2,
                 RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      InAppNotificationBannerPreference,

      [ConfigItem("TUDIOptedIn", RegistryValueKind.DWord, 0,
                 RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      TUDIOptedIn,

      [ConfigItem("MostRecentMajorNotificationShown", RegistryValueKind.DWord, 0,
                 RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      MostRecentMajorNotificationShown,

      /// <summary>
      /// Seconds to wait before trying again to show the maintenance notice.
      /// </summary>
      [ConfigItem("RetryMaintenanceInfoDisplayDelay", RegistryValueKind.DWord, 60,
                 RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      RetryMaintenanceInfoDisplayDelay
   }

   /// <summary>
   /// Contains items which can be used to get registry configurations.
   /// </summary>
   public enum StringItem
   {
      /// <summary>
      /// A path to where snag it has been installed.
      /// </summary>
      [ConfigItem("AccessoryInstallPath", RegistryValueKind.String, "",
                 RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion, false)]
      AccessoryInstallPath,

      /// <summary>
      /// A path to where snag it has been installed.
      /// </summary>
      [ConfigItem("AppDataPath", RegistryValueKind.String, "",
                 RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion, false)]
      UserSettingsPath,

      /// <summary>
      /// Read from HKCU, unlike the install paths above, which come from HKLM.
      /// </summary>
      [ConfigItem(item: "RevulyticsConfigPath", valueType: RegistryValueKind.String, defaultValue: "",
          root: RegistryKeyRoot.HKCU, path: RegistryKeyPath.SnagitVersion, ShouldRoam: false)]
      RevulyticsConfigPath,

      [ConfigItem(item: "RevulyticsProductID", valueType: RegistryValueKind.String, defaultValue: "",
          root: RegistryKeyRoot.HKCU, path: RegistryKeyPath.SnagitVersion, ShouldRoam: false)]
      RevulyticsProductID,

      [ConfigItem(
          item: "RevulyticsURL", valueType: RegistryValueKind.String, defaultValue: "",
          root: RegistryKeyRoot.HKCU, path: RegistryKeyPath.SnagitVersion, ShouldRoam: false)]
      RevulyticsURL,

      [ConfigItem(
          item: "RevulyticsAesKey", valueType: RegistryValueKind.String, defaultValue: "",
          root: RegistryKeyRoot.HKCU, path: RegistryKeyPath.SnagitVersion, ShouldRoam: false)]
      RevulyticsAesKey,

      [ConfigItem("NextScheduledUpdateDate", RegistryValueKind.String, "",
                 RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      NextScheduledUpdateDate,

      [ConfigItem("UpdateProxyList", RegistryValueKind.String, "",
                 RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      UpdateProxyList,

      [ConfigItem("MockUpdateResponseFileLocation", RegistryValueKind.String, "",
                 RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      MockUpdateResponseFileLocation
   }

   /// <summary>
   /// Contains items which can be used to get registry configurations.
   /// </summary>
   public enum BoolItem
   {
      /// <summary>
      /// Indicates whether a user can record system audio in Snagit.
      /// </summary>
      [ConfigItem("AllowSystemAudio", RegistryValueKind.DWord, true,
          RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion, false)]
      AllowSystemAudio,

      /// <summary>
      /// Indicates whether the output manager is available in the application.
      /// </summary>
      [ConfigItem("AllowOutputManager", RegistryValueKind.DWord, true,
          RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion, false)]
      AllowOutputManager,

      /// <summary>
      /// Indicates whether the TUDI feature is available
      /// </summary>
      [ConfigItem("AllowTUDI", RegistryValueKind.DWord, true,
          RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion, false)]
      AllowTUDI,

      /// <summary>
      /// Indicates whether the MobileApp Server is enabled
      /// </summary>
      [ConfigItem("MobileAppServerEnabled", RegistryValueKind.DWord, true,
          RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion, false)]
      MobileAppServerEnabled,

      /// <summary>
      /// Authentication
      /// </summary>
      [ConfigItem("AllowIdentity", RegistryValueKind.DWord, true,
          RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion, false)]
      AllowIdentity,

      /// <summary>
      /// Indicates whether online help is available in the application.
      /// </summary>
      [ConfigItem("AllowOnlineHelp", RegistryValueKind.DWord, true,
          RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion, false)]
      AllowOnlineHelp,

      /// <summary>
      /// Say No to Data store being moved
      /// </summary>
      [ConfigItem("DataStoreNoMove", RegistryValueKind.DWord, false,
          RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion, false)]
      DataStoreNoMoveHKLM,

      /// <summary>
      /// Shares the value name "DataStoreNoMove" with DataStoreNoMoveHKLM and differs only in root,
      /// so the two members read separate hives and may disagree.
      /// </summary>
      [ConfigItem("DataStoreNoMove", RegistryValueKind.DWord, false,
          RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      DataStoreNoMoveHKCU,

      /// <summary>
      /// Settings with HKLM roots are machine-wide and usually need elevated rights to write.
      /// </summary>
      [ConfigItem("LectoraMode", RegistryValueKind.DWord, false,
                 RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion, false)]
      LectoraMode,

      [ConfigItem("NoAutoUpdateSupport", RegistryValueKind.DWord, false,
                 RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion, false)]
      NoAutoUpdateSupport,

      [ConfigItem("NoRegistrationDialogSupport", RegistryValueKind.DWord, false,
                 RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion, false)]
      NoRegistrationDialogSupport,

      /// <summary>
      /// Defaults to true while the other onboarding flags default to false.
      /// </summary>
      [ConfigItem("OnboardingInstallSnagit", RegistryValueKind.DWord, true,
                 RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      OnboardingInstallSnagit,

      [ConfigItem("OnboardingImageCapture", RegistryValueKind.DWord, false,
                 RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      OnboardingImageCapture,

      [ConfigItem("OnboardingMarkup", RegistryValueKind.DWord, false,
                 RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      OnboardingMarkup,

      [ConfigItem("OnboardingShare", RegistryValueKind.DWord, false,
                 RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      OnboardingShare,

      [ConfigItem("OnboardingSimplify", RegistryValueKind.DWord, false,
          RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      OnboardingSimplify,

      [ConfigItem("OnboardingCombineImages", RegistryValueKind.DWord, false,
          RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      OnboardingCombineImages,

      [ConfigItem("OnboardingSmartMove", RegistryValueKind.DWord, false,
                 RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      OnboardingSmartMove,

      [ConfigItem("OnboardingBuy", RegistryValueKind.DWord, false,
                 RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      OnboardingBuy,

      [ConfigItem("OnboardingOcr", RegistryValueKind.DWord, false,
                 RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      OnboardingOcr,

      [ConfigItem("OnboardingEnabled", RegistryValueKind.DWord, true,
                 RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      OnboardingEnabled,

      [ConfigItem("OnboardingCompletedGettingStarted", RegistryValueKind.DWord, false,
                 RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      OnboardingCompletedGettingStarted,

      [ConfigItem("OnboardingCompletedWhatsNew", RegistryValueKind.DWord, false,
          RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      OnboardingCompletedWhatsNew,

      [ConfigItem("OnboardingThemedQuickStyles", RegistryValueKind.DWord, false,
          RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      OnboardingThemedQuickStyles,


      [ConfigItem("DisplayToolBarLabels", RegistryValueKind.DWord, true,
                 RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      DisplayToolBarLabels,

      [ConfigItem("HideSaveToolThemeWarning", RegistryValueKind.DWord, false,
          RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      HideSaveToolThemeWarning,

      [ConfigItem("PanoramicOnboardingShown", RegistryValueKind.DWord, false,
          RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      PanoramicOnboardingShown,

      [ConfigItem("ShowTranslationReviewDiscardWarning", RegistryValueKind.DWord, true,
          RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      ShowTranslationReviewDiscardWarning,

      /// <summary>
      /// Detect if the default outputs have been installed
      /// </summary>
      [ConfigItem("DefaultOutputsInstalled", RegistryValueKind.DWord, false,
                 RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      DefaultOutputsInstalled,

      /// <summary>
      /// Embed images in email output option
      /// </summary>
      [ConfigItem("EmbedImagesInEmail", RegistryValueKind.DWord, true,
                 RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      EmailOutputOptionEmbedImages,

      /// <summary>
      /// Show the video 1GB warning
      /// </summary>
      [ConfigItem("ShowVideo1GbWarning", RegistryValueKind.DWord, true,
                 RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      ShowVideo1GbWarning,

      /// <summary>
      /// Email output option use html
      /// </summary>
      [ConfigItem("UseHTMLClipboard", RegistryValueKind.DWord, false,
                 RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      EmailOutputOptionsUseHtml,

      /// <summary>
      /// Clipboard output options do not strip transparency
      /// </summary>
      [ConfigItem("PreventTransparentHTMLClipboard", RegistryValueKind.DWord, false,
                 RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      ClipboardOutputOptionPreventTransparency,

      /// <summary>
      /// Snagit only uses software 2D rendering
      /// </summary>
      [ConfigItem("ForceSoftwareRendering", RegistryValueKind.DWord, false,
                 RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion, false)]
      ForceSoftwareRendering,

      /// <summary>
      /// Same attribute as its neighbours, written on one line.
      /// </summary>
      [ConfigItem("CanvasSnappingEnabled", RegistryValueKind.DWord, true, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      CanvasSnappingEnabled,

      /// <summary>Don't show the 'turn off simplify?' message before leaving the simplify tool</summary>
      [ConfigItem("HideSimplifyTurnOffWarning", RegistryValueKind.DWord, false,
                 RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      HideSimplifyTurnOffWarning,

      /// <summary>Don't show the notification that simplify is inactive when changing the detail sensitivity</summary>
      [ConfigItem("HideSimplifyDetailChgWarning", RegistryValueKind.DWord, false,
                 RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      HideSimplifyDetailChgWarning,

      /// <summary>Don't show the notification that simplify is inactive when changing images with an empty canvas</summary>
      [ConfigItem("HideSimplifyEmptyCanvasWarning", RegistryValueKind.DWord, false,
                 RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      HideSimplifyEmptyCanvasWarning,

      /// <summary>Prevents Revulytics from sending multiple product keys with each HB, follows pattern of AskToInstallSnagitExtension</summary>
      [ConfigItem("SentProductKey", RegistryValueKind.DWord, false,
                 RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      SentProductKeyToRevulytics,

      /// <summary>Flag for whether or not a single multi-input touch device is available was recorded.</summary>
      [ConfigItem("TrackMultiInputTouchEnabledSent", RegistryValueKind.DWord, false,
                 RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      TrackMultiInputTouchEnabledSent,

      /// <summary>Flag for whether or not the "Forced GDI drawing mode" event was recorded.</summary>
      [ConfigItem("SentDrawingFallbackGDI", RegistryValueKind.DWord, false,
                 RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      SentDrawingFallbackGDI,

      /// <summary>
      /// Prevent the user from opting into TUDI after this registry setting is set.
      /// </summary>
      [ConfigItem("ForceStopTUDI", RegistryValueKind.DWord, false,
                 RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion, false)]
      ForceStopTUDI,


      /// <summary>
      /// Indicates whether a user can record device audio in Snagit.
      /// </summary>
      [ConfigItem("AllowDeviceAudio", RegistryValueKind.DWord, true,
          RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion, false)]
      AllowDeviceAudio,

      /// <summary>
      /// Added after AllowDeviceAudio at the end; callers that store the member's integer value
      /// depend on this order staying fixed.
      /// </summary>
      [ConfigItem("OnboardingScrollingOrPano", RegistryValueKind.DWord, false,
                 RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      OnboardingScrollingOrPano,

      [ConfigItem("OnboardingFavorites", RegistryValueKind.DWord, false,
                 RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      OnboardingFavorites,

      [ConfigItem("AllowSurvey", RegistryValueKind.DWord, true,
                 RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion, false)]
      AllowSurvey,

      [ConfigItem("OnboardingWelcomeStarted", RegistryValueKind.DWord, false,
                 RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
      OnboardingWelcomeStarted
   }


   /// <summary>
   /// The Description text is the subkey path under the chosen root; each path ends in a backslash
   /// so a name can be appended directly.
   /// </summary>
   public enum RegistryKeyPath
   {
      /// <summary>
      /// Every item shown uses SnagitVersion; the other paths serve only KeyExists.
      /// </summary>
      [System.ComponentModel.Description("Software\\ObsaDex\\")]
      ObsaDexRoot,
      [System.ComponentModel.Description("Software\\ObsaDex\\SnagIt\\")]
      SnagitRoot,
      /// <summary>
      /// The version-numbered paths hard-code major versions, so a version change means editing
      /// both descriptions.
      /// </summary>
      [System.ComponentModel.Description("Software\\ObsaDex\\SnagIt\\18\\")]
      SnagitPreviousVersion,
      [System.ComponentModel.Description("Software\\ObsaDex\\SnagIt\\19\\")]
      SnagitVersion
   }

   /// <summary>
   /// The hive a ConfigItem reads from and writes to.
   /// </summary>
   public enum RegistryKeyRoot
   {
      HKLM, // Local Machine
      HKCU  // Current User
   }

   /// <summary>
   /// Registry abstraction
   /// </summary>
   public interface IRegistryConfig
   {
      /// <summary>
      /// Each overload takes one enum family, and the ConfigItem on the member supplies the name,
      /// hive, path and default.
      /// </summary>
      bool GetValue(BoolItem item);

      int GetValue(IntItem item);

      string GetValue(StringItem item);

      void SetValue(BoolItem item, bool value);

      void SetValue(IntItem item, int value);

      void SetValue(StringItem item, string value);

      /// <summary>
      /// Checks for a key, not a value, so a key that exists but holds none of the items still
      /// returns true.
      /// </summary>
      bool KeyExists(RegistryKeyPath keyPath, RegistryKeyRoot keyRoot);
   }
}
