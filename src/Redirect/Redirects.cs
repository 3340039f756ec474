/*
 * Each constant's value is its own name through nameof, so a target such as "SnagitHelp" is passed
 * as is to RedirectUrl.FromTarget, which puts it URL-encoded into the target query parameter of
 * the redirect address.
 */
namespace SnagitCommonDotNet.Redirect
{
    /// <summary>
    /// The redirect targets the code opens; each is sent to the redirect service by this name.
    /// </summary>
    public static class Redirects
    {
        /// <summary>
        /// Because every value comes from nameof, renaming a constant also changes the string the
        /// redirect service receives, so a rename changes the sent value and not only the code.
        /// </summary>
        public const string EvalMajorUpdate = nameof(EvalMajorUpdate);
        public const string HelpDatastoreError = nameof(HelpDatastoreError);
        public const string HelpGrabText = nameof(HelpGrabText);
        public const string HelpRecoverVideo = nameof(HelpRecoverVideo);
        public const string HelpSnagIncompatibleSave = nameof(HelpSnagIncompatibleSave);
        public const string HelpUpdateInstallFailed = nameof(HelpUpdateInstallFailed);
        public const string IdentityAbout = nameof(IdentityAbout);
        public const string IdentityMyAccount = nameof(IdentityMyAccount);
        public const string IdentitySignInComplete = nameof(IdentitySignInComplete);
        public const string SnagitFeedback = nameof(SnagitFeedback);
        public const string SnagitHelp = nameof(SnagitHelp);
        public const string SnagitKeyHelp = nameof(SnagitKeyHelp);
        public const string SnagitNewsletter = nameof(SnagitNewsletter);
        public const string SnagitOldVersion = nameof(SnagitOldVersion);
        public const string SnagitPurchaseUpgrade = nameof(SnagitPurchaseUpgrade);
        public const string SnagitTrialEndSurvey = nameof(SnagitTrialEndSurvey);
        public const string SnagitUninstallHelp = nameof(SnagitUninstallHelp);
        public const string SnagitUpgrade = nameof(SnagitUpgrade);
        public const string UpdateEval = nameof(UpdateEval);
    }
}
