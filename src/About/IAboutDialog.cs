namespace SnagitCommonDotNet.About
{
    /// <summary>
    /// The About dialog as the host calls it: set up once from the host's controller, then shown.
    /// </summary>
    public interface IAboutDialog
    {
        void CreateAboutDialog(IAboutDialogController controller);
        void ShowAboutDialog();
    }

    /// <summary>
    /// Handed in by the host: the product and licence details the About dialog shows.
    /// </summary>
    public interface IAboutDialogController
    {
        string GetVersionString();
        string GetCopyrightString();
        string GetOrganizationString();
        LicenseType GetLicenseType();
        bool IsBetaMode();
        bool IsDranetroMode();
    }

    /// <summary>
    /// The licence kinds the About dialog tells apart.
    /// </summary>
    public enum LicenseType
    {
        LicenseFull,
        LicenseEval,
        LicenseAcedemic
    }
}
