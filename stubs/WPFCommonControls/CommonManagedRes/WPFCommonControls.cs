// Stand-in for the maker's CommonManagedRes resource library (not served by any registry): the
// shared texts the code formats, in plain English.
namespace CommonManagedRes
{
    public static class WPFCommonControls
    {
        public static string ProductMaintenanceSubscriber => "{0} maintenance subscriber";
        public static string ProductMaintenanceSubscriptionExpired => "{0} maintenance subscription expired";
        public static string SubscriptionRenewalOn => "Renews on {0}";
        public static string SubscriptionExpiredOn => "Expired on {0}";
        public static string ExpiresOn => "Expires on {0}";
        public static string MaintenanceId => "Maintenance ID: {0}";
    }
}
