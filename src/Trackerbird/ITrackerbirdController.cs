/*
 * Event-tracking contract. Each tracking call pairs a TrackerGroup with a TrackerEvent and can
 * attach a number or a text value. Other members sync with the server, fetch the next manual
 * reach-out message and restart tracking.
 */
namespace SnagitCommonDotNet.Trackerbird
{
   public interface ITrackerbirdController
   {
      void TrackEventUnderGroup(TrackerGroup trackerGroup, TrackerEvent trackerEvent);

      void TrackEventUnderGroupNum(TrackerGroup trackerGroup, TrackerEvent trackerEvent, double num);

      /// <summary>
      /// Tracks the event with a text value, such as an error message or code.
      /// </summary>
      void TrackEventUnderGroupText(TrackerGroup trackerGroup, TrackerEvent trackerEvent, string text);

      string GetNextManualReachOutMessage();

      bool SyncWithServer(bool forceSync);

      void RestartTracking();
   }

   public enum TrackerGroup
   {
      /// <summary>
      /// Zero is the enum default, so an unassigned group field reads as None.
      /// </summary>
      None = 0,
      Editor,
      Video,
      Capture,
      Onboarding,
      Updater
   }

   public enum TrackerEvent
   {
      /// <summary>
      /// None is zero, which matches the default of an unassigned TrackerEvent.
      /// </summary>
      None = 0,
      /// <summary>
      /// Values after None are implicit, so inserting a member here shifts the value of every later
      /// member.
      /// </summary>
      ThemeUsedDefaultStyle,
      ThemeUsedCustomStyle,
      ThemeSwitchedToolTheme,
      ThemeImportedToolTheme,
      ThemeExportedToolTheme,

      /// <summary>
      /// Suffixed members such as _0, _1_2 and _3_N are separate events, so a caller picks one
      /// member from the series instead of passing a count.
      /// </summary>
      WebcamToggles_0, WebcamToggles_1_2, WebcamToggles_3_N,

      VideoPauses_0, VideoPauses_1_2, VideoPauses_3_N,

      SwitchedCaptureTab,

      OcrWholeImage, OcrSelection,

      InAppMessageOff, InAppMessageHelp, InAppMessageAll,

      SnappingOn, SnappingOff,

      FavoriteAdded, FavoriteRemoved,

      StampSearchFilterChanged,

      CombineImages, CombineImagesPortrait, CombineImagesLandscape, CombineImagesDescriptions, CombineImagesFromImageMenu,

      OnboardingStartQVDiscovery, OnboardingStartESDiscovery, OnboardingStartVDDiscovery,
      OnboardingStartedTourOverviewFromEditor, OnboardingStartedTourOverviewFromCapture,
      OnboardingStartedTourQVFromEditor, OnboardingStartedTourQVFromCapture,
      OnboardingStartedTourESFromEditor, OnboardingStartedTourESFromCapture,
      OnboardingStartedTourVDFromEditor, OnboardingStartedTourVDFromCapture,
      OnboardingCompletedTourQV, OnboardingCompletedTourQVFromTake2,
      OnboardingCompletedTourES, OnboardingCompletedTourESFromTake2,
      OnboardingCompletedTourVD, OnboardingCompletedTourVDFromTake2,
      OnboardingExitedTour, OnboardingExitedTourFocus,

      /// <summary>
      /// These are updater failure events; TrackEventUnderGroupText can attach error text to any of
      /// them.
      /// </summary>
      CheckForUpdatesFail, DownloadUpdatesFail, InstallUpdatesFail
   }
}
