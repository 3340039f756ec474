namespace SnagitCommonDotNet.OfflineActivation
{
    /// <summary>
    /// Lets the registration UI fetch the deactivation request and shut the product down.
    /// </summary>
    public interface IRegistrationManager
    {
        /// <summary>
        /// Allows the registration UI to query Snagit for it's deactivation certificate.
        /// </summary>
        /// <returns>The deactivation certificate request.</returns>
        string GetDeactivationCertificateRequest();

        /// <summary>
        /// Allows the registration UI to request to shutdown Snagit.
        /// </summary>
        void ShutdownSnagit();
    }
}
