/*
 * Decides whether a maintenance or subscription message may be shown today and records each
 * showing in a cache. License info is first reduced to an expiration date, a message URL with its
 * query cleared, and today's date; invalid or unsupported licenses stop the check there. Today
 * must fall in one of three windows around the expiration date, and the message is refused if the
 * cache shows the same URL was already shown within the window that contains today. On success the
 * cache is purged of entries older than 30 days before expiration and updated with today's
 * showing, so a second call in the same window returns false.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ObsaDex.DependencyInjection;

namespace SnagitCommonDotNet.Licensing
{
    public static class SubscriptionMessagePermitter
    {
        /// <summary>
        /// Returns true at most once per date window and URL when a cache provider resolves;
        /// without one nothing is recorded and every call inside a window returns true.
        /// </summary>
        public static bool CanShowMessage(SnagitLicenseInfo licenseInfo)
        {
            var currentData = GetSubscriptionDataFromLicenseInfo(licenseInfo);
            // Null here means the license failed validation, and the reason has already been
            // logged.
            if (currentData == null)
            {
                return false;
            }

            if (!WithinPresetDateRanges(currentData))
            {
                var logger = Dependency.DependencyContainer?.Resolve<Logging.ICommonMessageLogger>();
                logger?.LogVerbose(
                    "SubscriptionMessagePermitter: denied: today is not within date range from expiration on " +
                    licenseInfo.ExpirationDate);
                return false;
            }

            // The cache is checked only after the date-window test, so days outside every window
            // never read or write it.
            var cacheProvider = Dependency.DependencyContainer?.Resolve<IMaintenanceInfoCache>();
            var cachedData    = cacheProvider?.DeserializeInfo();
            if (MaintenanceInfoWasShown(currentData, cachedData))
            {
                return false;
            }

            // Writing the cache before returning true means the permission itself records the
            // showing; callers should not ask again unless they show the message.
            cacheProvider?.SerializeInfo(UpdateMaintenanceData(currentData, cachedData));
            return true;
        }

        private static SubscriptionData GetSubscriptionDataFromLicenseInfo(SnagitLicenseInfo licenseInfo)
        {
            var logger = Dependency.DependencyContainer?.Resolve<Logging.ICommonMessageLogger>();

            // Only Retail and Subscription licenses qualify; a Retail license also needs a
            // maintenance identifier, while a Subscription license does not.
            if ((licenseInfo.LicenseType != LicenseType.Retail) && (licenseInfo.LicenseType != LicenseType.Subscription))
            {
                logger?.LogInfo($"SubscriptionMessagePermitter: denied: not a valid license type. Type was {licenseInfo.LicenseType}");
                return null;
            }
            if (string.IsNullOrWhiteSpace(licenseInfo.MaintID) && (licenseInfo.LicenseType == LicenseType.Retail))
            {
                logger?.LogInfo(
                    "SubscriptionMessagePermitter: denied: no maintenance identifier with a perpetual license. " + licenseInfo.MaintID);
                return null;
            }
            // The URL must be absolute; it becomes the cache key once its query is cleared.
            if (string.IsNullOrWhiteSpace(licenseInfo.MaintenanceWebViewUrl) ||
                !System.Uri.IsWellFormedUriString(licenseInfo.MaintenanceWebViewUrl, System.UriKind.Absolute))
            {
                logger?.LogInfo(
                    "SubscriptionMessagePermitter: denied: no/invalid URL. " + licenseInfo.MaintenanceWebViewUrl);
                return null;
            }

            // we do not care about anything in the querystring of the actual URL
            var builder = new System.UriBuilder(licenseInfo.MaintenanceWebViewUrl) { Query = string.Empty };
            // The expiration date is parsed with the invariant culture, so its format does not
            // depend on the machine's regional settings.
            if (string.IsNullOrWhiteSpace(licenseInfo.ExpirationDate) ||
                !System.DateTime.TryParse(licenseInfo.ExpirationDate,
                    System.Globalization.CultureInfo.InvariantCulture,
                    System.Globalization.DateTimeStyles.None,
                    out var expirationDate))
            {
                logger?.LogInfo(
                    "SubscriptionMessagePermitter: denied: no/invalid expiration date. " + licenseInfo.ExpirationDate);
                return null;
            }

            return new SubscriptionData
            {
                ExpirationDate = expirationDate,
                MessageUrl     = builder.Uri,
                Today          = DateToday()
            };
        }

        /// <summary>
        /// Looks up the cached entry for the current URL and decides whether it was shown in the
        /// window that contains today.
        /// </summary>
        private static bool MaintenanceInfoWasShown(SubscriptionData currentData, IEnumerable<MaintenanceCacheData> cachedData)
        {
            var messageUrlData = GetCachedMessageUrl(currentData.MessageUrl, cachedData);
            return WasMessageUrlPreviouslyShown(currentData, messageUrlData);
        }

        private static MaintenanceCacheData Convert(SubscriptionData data)
        {
            return new MaintenanceCacheData
            {
                MaintenanceUrl = data.MessageUrl,
                ShownDate      = data.Today
            };
        }

        private static List<MaintenanceCacheData> UpdateMaintenanceData(SubscriptionData currentData,
                                                                        List<MaintenanceCacheData> cachedData)
        {
            // Stale entries are dropped before the lookup, so a URL last shown before the purge
            // cutoff is added as a new entry instead of updated.
            PurgeOldDates(cachedData, currentData.ExpirationDate);
            if (cachedData == null)
            {
                // With no cache yet, the new list holds only today's showing.
                return new List<MaintenanceCacheData> { Convert(currentData) };
            }

            var messageUrlData = GetCachedMessageUrl(currentData.MessageUrl, cachedData);
            if (messageUrlData != null)
            {
                // Updates the existing entry in place, so each URL keeps a single entry carrying
                // its latest shown date.
                messageUrlData.ShownDate = currentData.Today;
            }
            else
            {
                cachedData.Add(Convert(currentData));
            }

            return cachedData;
        }

        private static void PurgeOldDates(List<MaintenanceCacheData> cachedData, System.DateTime expirationDate)
        {
            // A null cache has nothing to purge; the caller then starts a new list.
            if (cachedData == null)
            {
                return;
            }

            // 30 days before the expiration date
            cachedData.RemoveAll(data => data.ShownDate < (expirationDate + System.TimeSpan.FromDays(-30)));
        }

        /// <summary>
        /// Each inner list holds an inclusive start and end date; WithinRange rejects any list that
        /// does not have exactly two dates.
        /// </summary>
        private static IEnumerable<List<System.DateTime>> PresetDateRanges(System.DateTime expirationDate)
        {
            return new List<List<System.DateTime>>
            {
                // 30 days before the expiration date to 20 days before expiration
                new List<System.DateTime>
                {
                    expirationDate + System.TimeSpan.FromDays(-30),
                    expirationDate + System.TimeSpan.FromDays(-20)
                },

                // 7 days before expiration to 1 day before
                new List<System.DateTime>
                {
                    expirationDate + System.TimeSpan.FromDays(-7),
                    expirationDate + System.TimeSpan.FromDays(-1)
                },

                // 3 days after the expiration date to 29 days after
                new List<System.DateTime>
                {
                    expirationDate + System.TimeSpan.FromDays(3),
                    expirationDate + System.TimeSpan.FromDays(29)
                }
            };
        }

        private static bool WithinPresetDateRanges(SubscriptionData currentData)
        {
            // For example, with today 25 days before expiration, the first window from 30 to 20
            // days before applies; at 10 days before, no window matches and the message is denied.
            return PresetDateRanges(currentData.ExpirationDate).Any(range => WithinRange(currentData.Today, range));
        }

        private static MaintenanceCacheData GetCachedMessageUrl(System.Uri messageUrl,
                                                                IEnumerable<MaintenanceCacheData> cachedData)
        {
            if (cachedData == null)
            {
                return null;
            }

            // An empty list returns early without running the query.
            if ((cachedData is List<MaintenanceCacheData> list) && (list.Count == 0))
            {
                return null;
            }

            // Compares URLs with ==, skips null entries, and returns the first match if there are
            // several.
            var filteredData = cachedData.Where(data => data?.MaintenanceUrl == messageUrl).ToList();
            if (filteredData.Count != 0)
            {
                return filteredData.First();
            }

            return null;
        }

        private static bool WasMessageUrlPreviouslyShown(SubscriptionData currentData, MaintenanceCacheData cachedData)
        {
            if (cachedData == null)
            {
                return false;
            }

            // Both dates must fall in the same window: shown 28 days before expiration and asked
            // again 22 days before means denied, but shown 28 days before and asked 5 days before
            // is allowed.
            bool doShow = PresetDateRanges(currentData.ExpirationDate).Any(range => WithinRange(currentData.Today, range) &&
                                                                                    WithinRange(cachedData.ShownDate, range));
            if (!doShow)
            {
                return false;
            }

            var logger = Dependency.DependencyContainer?.Resolve<Logging.ICommonMessageLogger>();
            logger?.LogInfo(
                $"SubscriptionMessagePermitter: denied: already showed message (on {cachedData.ShownDate}) before expiration date {currentData.ExpirationDate}.");
            return true;
        }

        private static System.DateTime DateToday()
        {
            // Falls back to the real clock when the container or provider is missing; a registered
            // IDateTime lets the current date be controlled.
            var dateTimeProvider = Dependency.DependencyContainer?.Resolve<Utilities.IDateTime>()
                                ?? new Utilities.DateTimeWrapper();
            return dateTimeProvider.Today;
        }

        private static bool WithinRange(System.DateTime date, IReadOnlyList<System.DateTime> dateRange)
        {
            // Both ends are inclusive, so the first and last day of each window count.
            return (dateRange.Count == 2) && (dateRange[0] <= date) && (date <= dateRange[1]);
        }
    }

    /// <summary>
    /// Working values for one check: today's date, the parsed expiration date, and the message URL
    /// with its query cleared.
    /// </summary>
    internal class SubscriptionData
    {
        public System.DateTime Today;
        public System.DateTime ExpirationDate;
        public System.Uri      MessageUrl;
    }
}
