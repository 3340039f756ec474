// Stands in for the native host program: its accessory manager controller, which records the
// calls the accessories panel makes.
using System.Collections.Generic;
using AccessoryManager;

namespace Example.Host
{
    public class AccessoryManagerControllerHost : IAccessoryManagerController
    {
        public List<string> Calls { get; } = new List<string>();

        public void LoadAccessoryMenu(string id) => Calls.Add("LoadAccessoryMenu " + id);

        public void CancelOutput() => Calls.Add("CancelOutput");

        public void RefreshMyPlaces() => Calls.Add("RefreshMyPlaces");

        public void ShowOptions(string id) => Calls.Add("ShowOptions " + id);
    }
}
