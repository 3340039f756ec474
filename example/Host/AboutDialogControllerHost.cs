// Stands in for the native host's About-dialog controller: version, copyright and licence kind
// from its own state (an evaluation copy).
using SnagitCommonDotNet.About;

namespace Example.Host
{
    public class AboutDialogControllerHost : IAboutDialogController
    {
        public LicenseType LicenseType { get; set; } = LicenseType.LicenseEval;

        public string GetVersionString() => "Version 1.0.0";
        public string GetCopyrightString() => "Copyright (c) ObsaDex";
        public string GetOrganizationString() => string.Empty;
        public LicenseType GetLicenseType() => LicenseType;
        public bool IsBetaMode() => false;
        public bool IsDranetroMode() => false;
    }
}
