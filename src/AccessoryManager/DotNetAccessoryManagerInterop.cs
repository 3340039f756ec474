namespace AccessoryManager
{
/// <summary>
/// Interop entry points that forward each call to the shared manager instance resolved from the
/// container.
/// </summary>
public class DotNetAccessoryManagerInterop : IAccessoryManagerInterop
{
	public void SetController(IAccessoryManagerController controller)
	{
		// Each call resolves the instance again, so the target follows the container's
		// registration.
		DotNetAccessoryManager.Instance().SetController(controller);
	}

	public void SetCurrentShareType(DocumentShareType documentShareType)
	{
		DotNetAccessoryManager.Instance().SetCurrentShareType(documentShareType);
	}

	public void LoadAccessories(AccessoryList accessories)
	{
		DotNetAccessoryManager.Instance().LoadAccessories(accessories);
	}

	public void LoadMyPlaces(AccessoryList myPlaces)
	{
		DotNetAccessoryManager.Instance().LoadMyPlaces(myPlaces);
	}

	public void UpdateAccessoryMenu(string accessoryId, AccessoryMenu menuItems)
	{
		DotNetAccessoryManager.Instance().UpdateAccessoryMenu(accessoryId, menuItems);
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
