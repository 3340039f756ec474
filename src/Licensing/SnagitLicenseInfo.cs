/*
 * Serializable data holder for one license: version limit, key, maintenance identity and expiry
 * values, license and activation kinds, and business and offline flags. It has no behavior of its
 * own.
 */
using System;

namespace SnagitCommonDotNet.Licensing
{
    [Serializable]
    public class SnagitLicenseInfo
    {
        public int MaxVersion { get; set; }
        public string ComputerID { get; set; }
        public string Key { get; set; }
        public string MaintID { get; set; }
        /// <summary>
        /// The expiration values are kept as strings, so this class does no date parsing.
        /// </summary>
        public string ExpirationDate { get; set; }
        public string HardExpiration { get; set; }
        public string AlternateKeys { get; set; }
        public LicenseType LicenseType { get; set; }
        public string MaintenanceWebViewUrl { get; set; }
        public bool MaintenanceIsAutoRenewing { get; set; }
        public bool IsBusinessLicense { get; set; }
        public ActivationType ActivationType { get; set; }
        public bool IsOfflineActivated { get; set; }
    }
}
