/*
 * Contract for writing a list of maintenance cache entries and reading the list back.
 */
using System.Collections.Generic;

namespace SnagitCommonDotNet.Licensing
{
	public interface IMaintenanceInfoCache
	{
		List<MaintenanceCacheData> DeserializeInfo();
		void SerializeInfo(List<MaintenanceCacheData> data);
	}	
}
