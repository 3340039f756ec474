/*
 * Data objects passed across the interop boundary: a menu's items and a list of accessory view
 * models.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CodeGeneration;

namespace AccessoryManager
{
    [GenerateInteropDataObject]
	public class AccessoryMenu
	{
        public ObservableCollection<AccessoryMenuItem> MenuItems { get; set; }
	}

    [GenerateInteropDataObject]
	public class AccessoryList
	{
		public List<AccessoryVm> Accessories { get; set; }
	}
}
