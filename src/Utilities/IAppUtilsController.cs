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
   }
}
