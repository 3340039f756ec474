/*
 * Lists the available sort orders: by date, by name or by destination.
 */
namespace SnagitCommonDotNet
{
	public enum SortingType
	{
		Date,
		Name,
		Destination
	}
}
