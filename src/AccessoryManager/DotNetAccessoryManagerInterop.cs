/*
 * Implements the interop interface by forwarding each call to the container-resolved
 * DotNetAccessoryManager, which is looked up again on every call. The only work done here is
 * repackaging plain lists into the data objects the manager expects. Accessory lists are wrapped
 * in an AccessoryList as they are, and menu item lists are converted to an ObservableCollection
 * inside an AccessoryMenu.
 */
using System.Collections.Generic;
using WPFCommonControls.ExtensionMethods;

namespace AccessoryManager
{
public class DotNetAccessoryManagerInterop : IAccessoryManagerInterop
{
	public void SetController(IAccessoryManagerController controller)
	{
		DotNetAccessoryManager.Instance().SetController(controller);
	}

	public void SetCurrentShareType(DocumentShareType documentShareType)
	{
		DotNetAccessoryManager.Instance().SetCurrentShareType(documentShareType);
	}

	public void LoadAccessories(List<AccessoryVm> accessories)
	{
		// The list is assigned, not copied, so the manager enumerates the caller's own list when
		// it runs on the UI thread.
		DotNetAccessoryManager.Instance().LoadAccessories(new AccessoryList { Accessories = accessories });
	}

	public void LoadMyPlaces(List<AccessoryVm> myPlaces)
	{
		DotNetAccessoryManager.Instance().LoadMyPlaces(new AccessoryList { Accessories = myPlaces });
	}

	public void UpdateAccessoryMenu(string accessoryId, List<AccessoryMenuItem> menuItems)
	{
		// The conversion runs on the calling thread, before the manager looks up the accessory.
		DotNetAccessoryManager.Instance().UpdateAccessoryMenu(accessoryId, new AccessoryMenu { MenuItems = menuItems.ToObservableCollection() });
	}

	public void SetOutputAsyncState(bool isAsync)
	{
		DotNetAccessoryManager.Instance().SetOutputAsyncState(isAsync);
	}

	public void StartOutputProgress(bool bIsContinuous, bool bCanCancel)
	{
		DotNetAccessoryManager.Instance().StartOutputProgress(bIsContinuous, bCanCancel);
	}

	public void ReportOutputProgress(int progress)
	{
		DotNetAccessoryManager.Instance().ReportOutputProgress(progress);
	}

	public void FinishOutputProgress()
	{
		DotNetAccessoryManager.Instance().FinishOutputProgress();
	}

	public void ShowFinishPreset(bool bShow)
	{
		DotNetAccessoryManager.Instance().ShowFinishPreset(bShow);
	}

	public void SetActiveAccessory(string id)
	{
		DotNetAccessoryManager.Instance().SetActiveAccessory(id);
	}
}
}
