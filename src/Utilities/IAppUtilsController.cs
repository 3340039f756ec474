namespace SnagitCommonDotNet.Utilities
{
   /// <summary>
   /// Policy checks that decide whether optional app features are offered.
   /// </summary>
   public interface IAppUtilsController
   {
      bool IsBetaActive();
      bool AllowRegistrationDialog();
      bool AllowAutoUpdateSupport();
      bool AllowIdentityInBeta();
      bool LimitedModeOnAndNotExpired();
      /// <summary>
      /// Whether the application's windows are hidden.
      /// </summary>
      bool IsHidden();
      /// <summary>
      /// Records now as the time the trial reminder was last shown.
      /// </summary>
      void SetLastTrialReminder();
   }
}
