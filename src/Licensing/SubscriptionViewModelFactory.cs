/*
 * Builds a SubscriptionViewModel from license info and from the identity data of the signed-in
 * user, both of which are resolved from the dependency container. The expiration date is parsed
 * with the invariant culture. The status lines are chosen by license type, auto-renewal, and
 * whether the current time is past expiration. Subscription-type licenses count as subscribers
 * only when a feature switch is on.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Media.Imaging;
using SnagitCommonDotNet.FeatureSwitch;
using SnagitCommonDotNet.IdentityIntegration;
using ObsaDex.DependencyInjection;

namespace SnagitCommonDotNet.Licensing
{
    public class SubscriptionViewModelFactory : ISubscriptionViewModelFactory
    {
        private IFeatureSwitch _featureSwitch;

        public SubscriptionViewModelFactory(IFeatureSwitch featureSwitch)
        {
            // The feature switch is required because IsSubscriber reads it for every Subscription
            // license.
            _featureSwitch = featureSwitch ?? throw new ArgumentNullException(nameof(featureSwitch));
        }

        public object MakeViewModel(SnagitLicenseInfo licenseInfo)
        {
            // Both identity objects are dereferenced below without null checks, so the container
            // must resolve them.
            var identityService = Dependency.DependencyContainer?.Resolve<IIdentityService>();
            var identityModel = Dependency.DependencyContainer?.Resolve<IIdentityModel>();
            var userAvatarUrl = identityModel.UserData?.User?.ProfilePictureUrl;
            // Missing first or last names become empty strings, so a user with no name data gets a
            // single space.
            var fullName = (identityModel.UserData?.User?.FirstName ?? string.Empty) + " " +
                           (identityModel.UserData?.User?.LastName ?? string.Empty);
            var email = identityModel.UserData?.User?.EmailAddress ?? string.Empty;
            bool signedIn = identityService.IsSignedIn();

            // The result of TryParse is not checked; when parsing fails, expirationDate is
            // DateTime.MinValue, and the checks that compare it with DateTime.Now then treat the
            // license as expired.
            DateTime.TryParse(licenseInfo.ExpirationDate, System.Globalization.CultureInfo.InvariantCulture,
                System.Globalization.DateTimeStyles.AdjustToUniversal,
                out DateTime expirationDate);

            var viewModel = new SubscriptionViewModel()
            {
                MaintenanceIdentifier = licenseInfo.MaintID,
                ExpirationDate = expirationDate,
                MaintenanceInfoUrl = licenseInfo.MaintenanceWebViewUrl,
                MaintenanceIsAutoRenewing = licenseInfo.MaintenanceIsAutoRenewing,
                UserFullName = fullName,
                UserEmail = email,
                UserAvatar = string.IsNullOrWhiteSpace(userAvatarUrl) ? null : new BitmapImage(new Uri(userAvatarUrl)),
                LicenseMaintenanceInfo = BuildLicenseSubscriptionInfo(licenseInfo, expirationDate),
                SignedIn = signedIn
            };

            return viewModel;
        }

        private ObservableCollection<string> BuildLicenseSubscriptionInfo(SnagitLicenseInfo licenseInfo, DateTime expirationDate)
        {
            var info = new ObservableCollection<string>();
            // Non-subscribers get an empty collection, so the view shows no status lines.
            if (IsSubscriber(licenseInfo))
            {
                if (licenseInfo.LicenseType == LicenseType.Retail)
                {
                    // Auto-renewing maintenance always shows a renewal date, even when that date
                    // has passed.
                    if (licenseInfo.MaintenanceIsAutoRenewing)
                    {
                        info.Add(string.Format(CommonManagedRes.WPFCommonControls.ProductMaintenanceSubscriber,
                                               "Snagit"));
                        info.Add(string.Format(CommonManagedRes.WPFCommonControls.SubscriptionRenewalOn,
                                               expirationDate.ToShortDateString()));
                    }
                    else if (DateTime.Now > expirationDate)
                    {
                        info.Add(string.Format(CommonManagedRes.WPFCommonControls.ProductMaintenanceSubscriptionExpired,
                                               "Snagit"));
                        info.Add(string.Format(CommonManagedRes.WPFCommonControls.SubscriptionExpiredOn,
                                               expirationDate.ToShortDateString()));
                    }
                    else
                    {
                        info.Add(string.Format(CommonManagedRes.WPFCommonControls.ProductMaintenanceSubscriber,
                                               "Snagit"));
                        info.Add(string.Format(CommonManagedRes.WPFCommonControls.ExpiresOn,
                                               expirationDate.ToShortDateString()));
                    }

                    // Every Retail subscriber gets the maintenance identifier line, whichever
                    // branch ran above.
                    info.Add(string.Format(CommonManagedRes.WPFCommonControls.MaintenanceId, licenseInfo.MaintID));
                }
                else if (licenseInfo.LicenseType == LicenseType.Subscription)
                {
                    if (DateTime.Now > expirationDate)
                    {
                        info.Add("Expired Subscription License");
                    }
                    else
                    {
                        info.Add("Active Subscription License");
                    }
                }
            }

            return info;
        }

        private bool IsSubscriber(SnagitLicenseInfo licenseInfo)
        {
            // A Retail license qualifies through its maintenance identifier alone; a Subscription
            // license also needs the feature switch to be on.
            if (!string.IsNullOrEmpty(licenseInfo.MaintID) && (licenseInfo.LicenseType == LicenseType.Retail))
            {
                return true;
            }
            return _featureSwitch.IsFeatureEnabled(SwitchedFeature.SUBSCRIPTION_FEATURE) &&
                   (licenseInfo.LicenseType == LicenseType.Subscription);
        }
    }
}
