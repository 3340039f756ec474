// Stands in for the native host's app utilities controller: a released (non-beta) build in normal
// mode, answered from its own state.
using System;
using SnagitCommonDotNet.Utilities;

namespace Example.Host
{
    public class AppUtilsControllerHost : IAppUtilsController
    {
        public bool BetaActive { get; set; }
        public bool IdentityInBeta { get; set; }
        public bool LimitedMode { get; set; }
        public bool Hidden { get; set; }
        public DateTime? LastTrialReminder { get; private set; }

        public bool IsBetaActive() => BetaActive;
        public bool AllowRegistrationDialog() => true;
        public bool AllowAutoUpdateSupport() => false;
        public bool AllowIdentityInBeta() => IdentityInBeta;
        public bool LimitedModeOnAndNotExpired() => LimitedMode;
        public bool IsHidden() => Hidden;
        public void SetLastTrialReminder() => LastTrialReminder = DateTime.Now;
    }
}
