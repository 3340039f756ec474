// Stands in for the native host program: its application policy controller. Every answer comes
// from its own state; no beta, no limited mode, automatic updates allowed.
using SnagitCommonDotNet.Utilities;

namespace Example.Host
{
    public class AppUtilsControllerHost : IAppUtilsController
    {
        public bool BetaActive { get; set; }
        public bool IdentityInBeta { get; set; }
        public bool LimitedMode { get; set; }
        public bool AutoUpdateSupport { get; set; } = true;

        public bool IsBetaActive() => BetaActive;
        public bool AllowRegistrationDialog() => false;
        public bool AllowAutoUpdateSupport() => AutoUpdateSupport;
        public bool AllowIdentityInBeta() => IdentityInBeta;
        public bool LimitedModeOnAndNotExpired() => LimitedMode;
        public bool IsHidden() => false;
        public void SetLastTrialReminder() { }
    }
}
