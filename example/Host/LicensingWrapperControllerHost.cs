// Stands in for the native host's licensing controller. It answers from its own state: an
// unregistered trial that has not started, no passive licensing; it never activates, extends or
// resets anything. Only a test's own call may set another answer.
using SnagitCommonDotNet.Licensing;

namespace Example.Host
{
    public class LicensingWrapperControllerHost : ILicensingWrapperController
    {
        public SnagitTrialInfo TrialInfo { get; set; } = new SnagitTrialInfo { EvaluationDaysInTrial = 15, DaysToExpiration = 15 };
        public SnagitLicenseInfo LicenseInfo { get; set; } = new SnagitLicenseInfo { LicenseType = LicenseType.Trial };
        public bool PassiveLicensing { get; set; }
        public bool ReminderShownInPast24hrs { get; set; }

        public SnagitTrialInfo GetTrialInfo() => TrialInfo;
        public SnagitLicenseInfo GetLicenseInfo() => LicenseInfo;
        public bool UsePassiveLicensing() => PassiveLicensing;
        public bool HasReminderShownInPast24hrs() => ReminderShownInPast24hrs;
        public void StartTrial() => TrialInfo.IsTrialStarted = true;
        public ActivationErrorCode ActivateWithUser(string tscId, string token) => ActivationErrorCode.LICENSE_UNLOCK_FAILED;
        public void ReturnLicense() { }
        public void RefreshLicenseData() { }
        public void Buy() { }
        public bool HasTrialBeenExtended() => false;
        public bool ExtendTrial() => false;
        public bool HasTrialBeenReset() => false;
        public bool ResetTrial() => false;
    }
}
