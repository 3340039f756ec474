using System;
using System.Collections.Generic;
using SnagitCommonDotNet.Utilities;

namespace SnagitCommonDotNet.Licensing
{
    public class SubscriptionInfoCache : IMaintenanceInfoCache
    {
        private readonly ISettingsSerializer<List<MaintenanceCacheData>> _maintenanceSerializer;

        public SubscriptionInfoCache(ISettingsSerializer<List<MaintenanceCacheData>> maintenanceSerializer)
        {
            _maintenanceSerializer = maintenanceSerializer;
        }

        /// <summary>
        /// Returns null when the cache file is missing or unreadable, so callers must treat null as
        /// an empty history.
        /// </summary>
        public List<MaintenanceCacheData> DeserializeInfo()
        {
            try
            {
                return _maintenanceSerializer.DeserializeWithoutMigrating(MaintenanceInfoCacheFileName);
            }
            catch
            {
                //If deserialization fails there is nothing we can do, and we don't want to be annoying to the user
            }

            return null;
        }

        /// <summary>
        /// Failures are swallowed, so a cache that cannot be saved only means notices may be shown
        /// again later.
        /// </summary>
        public void SerializeInfo(List<MaintenanceCacheData> data)
        {
            try
            {
                _maintenanceSerializer.Serialize(MaintenanceInfoCacheFileName, data);
            }
            catch (Exception)
            {
                //Don't blow up just because this information could not be saved
            }
        }
        
        private const string MaintenanceInfoCacheFileName = "MaintenanceInfoCache.json";
    }

    /// <summary>
    /// Records which maintenance URL was shown and when, so the same notice can be recognised
    /// later.
    /// </summary>
    public class MaintenanceCacheData
    {
        public Uri      MaintenanceUrl;
        public DateTime ShownDate;
    }
}
