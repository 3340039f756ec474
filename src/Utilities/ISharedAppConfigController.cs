/*
 * Shared app config access: a runtime capture count and a persisted flag for whether the
 * registration window was shown.
 */
namespace SnagitCommonDotNet.Utilities
{
    public interface ISharedAppConfigController
    {
        #region Runtime

        int CaptureCount();

        #endregion Runtime

        #region Persisted

        void SetRegistrationWindowShown(bool shownFlag);

        #endregion Persisted
    }
}
