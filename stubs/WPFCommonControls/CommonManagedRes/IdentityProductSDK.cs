// Stand-in for the maker's CommonManagedRes resource library (not served by any registry): the
// sign-in SDK's texts the identity content formats, in plain English.
namespace CommonManagedRes
{
    public static class IdentityProductSDK
    {
        public static string GetStartedTrialLabel => "Get started with your {0} trial.";
        public static string ToGetMoreOutTrialLabel => "Learn how to get more out of your {0} trial.";
        public static string YourTrialExpiresDaysLabel => "Your trial expires in {0} days";
        public static string LearnWhereFindKeyLabel => "Learn where to find your software key.";
        public static string EnterSoftwareKeyLabel_SaaS => "Enter your software key";
        public static string PurchaseProductToContinueOrExploreLabel => "Buy {0} to keep using it, or explore what it can do.";
        public static string YourTrialHasExpiredLabel => "Your trial has expired";
    }
}
