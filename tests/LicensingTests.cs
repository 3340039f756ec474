/*
 * Tests the licensing message rules against a clock the test controls. The constructor starts the
 * host, points the user settings path at a fresh temporary folder and registers a settable clock
 * in the container, so permitters and factories used afterwards read that clock and that folder.
 * ShowOn moves the clock relative to the license expiry and asks the subscription permitter.
 * Because earlier calls can record what was shown, the asserts inside a test depend on running in
 * their written order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Example.Host;
using ObsaDex.DependencyInjection;
using SnagitCommonDotNet.FeatureSwitch;
using SnagitCommonDotNet.Licensing;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.MessageBoxes;
using Xunit;

namespace SnagitCommonDotNet.Tests
{
    public class LicensingTests : IDisposable
    {
        /// <summary>
        /// Now always returns Today, so setting Today alone moves the time that every consumer of
        /// IDateTime sees.
        /// </summary>
        private class Clock : IDateTime
        {
            public DateTime Today { get; set; }
            public DateTime Now => Today;
            public DateTime MinValue => DateTime.MinValue;
            /// <summary>
            /// Parsing goes straight to DateTime.TryParse and so follows the current culture.
            /// </summary>
            public bool TryParse(string s, out DateTime result) => DateTime.TryParse(s, out result);
        }

        private readonly Clock _clock = new Clock();
        /// <summary>
        /// Matches the ExpirationDate string used by Retail, so the day offsets passed to ShowOn
        /// are counted from the license's own expiry.
        /// </summary>
        private static readonly DateTime Expiry = new DateTime(2030, 3, 31);

        /// <summary>
        /// Field initializers run before the constructor body, so this is created before the
        /// constructor replaces the settings path; Dispose disposes it again.
        /// </summary>
        private readonly SavedSettings _saved = new SavedSettings(StringItem.UserSettingsPath);

        public LicensingTests()
        {
            Example.Program.Start();
            var c = Dependency.DependencyContainer;
            // Each test instance gets its own GUID-named folder, so settings written by one test
            // cannot affect the next.
            c.Resolve<IRegistryConfig>().SetValue(StringItem.UserSettingsPath, Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
            // This is registered after Start, so the resolutions made later get this clock rather
            // than the host's.
            c.RegisterInstance<IDateTime>(_clock);
        }

        public void Dispose() => _saved.Dispose();

        /// <summary>
        /// Every call gets the same MaintID and expiry, so only the URL argument varies between
        /// calls.
        /// </summary>
        private static SnagitLicenseInfo Retail(string url = "https://www.vendor.example/m?id=1") => new SnagitLicenseInfo
        {
            LicenseType = LicenseType.Retail, MaintID = "M-1", ExpirationDate = "2030-03-31", MaintenanceWebViewUrl = url
        };

        /// <summary>
        /// For example, ShowOn(-30) sets Today to 30 days before Expiry and then asks about
        /// Retail() unless another license is passed.
        /// </summary>
        private bool ShowOn(int daysFromExpiry, SnagitLicenseInfo info = null)
        {
            _clock.Today = Expiry.AddDays(daysFromExpiry);
            return SubscriptionMessagePermitter.CanShowMessage(info ?? Retail());
        }

        [Fact]
        public void Permitter_ShowsOncePerWindowAndUrl_OnlyInsideTheWindows()
        {
            // Read in order: -31 is refused, -30 is shown, and -20 with the same URL is refused.
            // -20 with a new URL is shown, -15 is refused and -7 is shown again. -1 with another
            // new URL is refused, 0 and 2 are refused, 3 is shown, and 29 and 30 are refused.
            Assert.False(ShowOn(-31));
            Assert.True(ShowOn(-30));
            Assert.False(ShowOn(-20));
            Assert.True(ShowOn(-20, Retail("https://www.vendor.example/other")));
            Assert.False(ShowOn(-15));
            Assert.True(ShowOn(-7));
            Assert.False(ShowOn(-1, Retail("https://www.vendor.example/m?id=2")));
            Assert.False(ShowOn(0));
            Assert.False(ShowOn(2));
            Assert.True(ShowOn(3));
            Assert.False(ShowOn(29));
            Assert.False(ShowOn(30));
        }

        [Fact]
        public void Permitter_DeniesOtherTypesAndMissingIdUrlOrDate()
        {
            // Every case runs at five days before expiry. Trial, a Retail license without MaintID,
            // an unparsable URL and an unparsable date are all refused. A Subscription license is
            // allowed even without a MaintID.
            Assert.False(ShowOn(-5, new SnagitLicenseInfo { LicenseType = LicenseType.Trial, MaintID = "M", ExpirationDate = "2030-03-31", MaintenanceWebViewUrl = "https://a.example/" }));
            Assert.False(ShowOn(-5, new SnagitLicenseInfo { LicenseType = LicenseType.Retail, ExpirationDate = "2030-03-31", MaintenanceWebViewUrl = "https://a.example/" }));
            Assert.False(ShowOn(-5, new SnagitLicenseInfo { LicenseType = LicenseType.Retail, MaintID = "M", ExpirationDate = "2030-03-31", MaintenanceWebViewUrl = "not a url" }));
            Assert.False(ShowOn(-5, new SnagitLicenseInfo { LicenseType = LicenseType.Retail, MaintID = "M", ExpirationDate = "soon", MaintenanceWebViewUrl = "https://a.example/" }));
            Assert.True(ShowOn(-5, new SnagitLicenseInfo { LicenseType = LicenseType.Subscription, ExpirationDate = "2030-03-31", MaintenanceWebViewUrl = "https://a.example/" }));
        }

        [Fact]
        public void UserMessages_BlockedWhileAMessageBoxShows()
        {
            var messageBoxes = Dependency.DependencyContainer.Resolve<IMessageBoxFactory>();
            // The message box factory comes from the same container, so the flag set on it is the
            // one the permitter reads.
            Assert.True(UserMessagePermitter.CanShowMessage());
            messageBoxes.SetIsMessageBoxShowing(true);
            Assert.False(UserMessagePermitter.CanShowMessage());
        }

        [Fact]
        public void SubscriptionInfo_RetailByRenewalAndExpiry_SubscriptionOnlyBehindSwitch()
        {
            var factory = new SubscriptionViewModelFactory(Dependency.DependencyContainer.Resolve<IFeatureSwitch>());
            // The private method is looked up by name. If it is renamed, GetMethod returns null
            // and the Invoke in Lines fails.
            var build = typeof(SubscriptionViewModelFactory).GetMethod("BuildLicenseSubscriptionInfo", BindingFlags.NonPublic | BindingFlags.Instance);
            // The second argument is the expiry the lines are built for, separate from the
            // license's ExpirationDate string.
            IList<string> Lines(SnagitLicenseInfo info, DateTime expiry) => (IList<string>)build.Invoke(factory, new object[] { info, expiry });
            var past = DateTime.Now.AddDays(-1);
            var renewing = Retail();
            renewing.MaintenanceIsAutoRenewing = true;

            var expired = Lines(Retail(), past);
            Assert.EndsWith(" maintenance subscription expired", expired[0]);
            Assert.Equal(new[] { "Expired on " + past.ToShortDateString(), "Maintenance ID: M-1" }, new[] { expired[1], expired[2] });
            // An auto-renewing license reads "Renews on" even when the date has already passed.
            Assert.Equal("Renews on " + past.ToShortDateString(), Lines(renewing, past)[1]);
            Assert.Equal("Expires on " + Expiry.ToShortDateString(), Lines(Retail(), Expiry)[1]);
            // A Retail license without MaintID yields no lines at all.
            Assert.Empty(Lines(new SnagitLicenseInfo { LicenseType = LicenseType.Retail }, past));

            var subscription = new SnagitLicenseInfo { LicenseType = LicenseType.Subscription };
            // A Subscription license yields nothing until SUBSCRIPTION_FEATURE is added to the
            // host's enabled set. After that it yields one line chosen by whether the expiry has
            // passed.
            Assert.Empty(Lines(subscription, past));
            Dependency.DependencyContainer.Resolve<FeatureSwitchControllerHost>().Enabled.Add(SwitchedFeature.SUBSCRIPTION_FEATURE);
            Assert.Equal(new[] { "Expired Subscription License" }, Lines(subscription, past));
            Assert.Equal(new[] { "Active Subscription License" }, Lines(subscription, Expiry));
        }
    }
}
