/*
 * Holds one AccessoriesVm that the UI binds to and mirrors output progress on the Windows taskbar
 * where that is supported. Callers reach the container-resolved instance through Instance.
 * SetController must run before LoadAccessoryMenu, CancelOutput, RefreshMyPlaces or ShowOptions,
 * which forward to it. The load methods run on the UI thread and build thumbnails before replacing
 * a collection. Lookups by id search Accessories first, then MyPlaces. Progress is expected as
 * Start, any number of Report calls, then Finish.
 */
using System.Linq;
using System.Windows.Input;
using SnagitCommonDotNetRes;
using static ObsaDex.DependencyInjection.Dependency;
using ObsaDex.Logging;
using WPFCommonControls;
using WPFCommonControls.ExtensionMethods;
using Microsoft.WindowsAPICodePack.Taskbar;

namespace AccessoryManager
{
public class DotNetAccessoryManager
{
	private IAccessoryManagerController _controller;

	public AccessoriesVm AccessoriesVm { get; private set; }

	public static DotNetAccessoryManager Instance()
	{
		return DependencyContainer.Resolve<DotNetAccessoryManager>();
	}

	public DotNetAccessoryManager()
	{
		AccessoriesVm = new AccessoriesVm();
	}

	public void SetController(IAccessoryManagerController controller)
	{
		_controller = controller;
	}

	public void SetCurrentShareType(DocumentShareType documentShareType)
	{
		AccessoriesVm.CurrentDocumentShareType = documentShareType;
		// Makes WPF re-evaluate CanExecute on commands, so their enabled state follows the new
		// share type.
		CommandManager.InvalidateRequerySuggested();
	}

	public void LoadAccessories(AccessoryList accessories)
	{
		SnagitCommonDotNet.Utilities.UtilityMethods.CallOnUIThread(delegate
		{
			// Every thumbnail is generated before the collection is swapped in, so bound views get
			// items that already have one.
			foreach (AccessoryVm accessory in accessories.Accessories)
			{
				accessory.GenerateThumbnail();
			}
			AccessoriesVm.Accessories = accessories.Accessories.ToObservableCollection();
		});
	}

	public void LoadMyPlaces(AccessoryList myPlaces)
	{
		SnagitCommonDotNet.Utilities.UtilityMethods.CallOnUIThread(delegate
		{
			foreach (AccessoryVm accessory in myPlaces.Accessories)
			{
				accessory.GenerateThumbnail();
			}
			AccessoriesVm.MyPlaces = myPlaces.Accessories.ToObservableCollection();
		});
	}

	public void UpdateAccessoryMenu(string accessoryId, AccessoryMenu menuItems)
	{
		// The id must match a loaded accessory; otherwise foundAccessory is null and the next line
		// throws NullReferenceException.
		AccessoryVm foundAccessory = AccessoriesVm.Accessories.FirstOrDefault(x => x.Id == accessoryId);
		foundAccessory.UpdateMenu(menuItems.MenuItems);
	}

	public void SetOutputAsyncState(bool isAsync)
	{
		AccessoriesVm.ActiveOutputIsAsync = isAsync;
	}

	public void StartOutputProgress(bool bIsContinuous, bool bCanCancel)
	{
		// Continuous output shows a determinate bar that starts at 0; any other output shows an
		// indeterminate bar, and the taskbar state follows the same choice.
		AccessoriesVm.ProgressIsIndeterminate = !bIsContinuous;
		AccessoriesVm.CanCancelOutput = bCanCancel;
		AccessoriesVm.OutputProgress = 0.0;
		AccessoriesVm.OutputInProgress = true;
		if (TaskbarManager.IsPlatformSupported)
		{
			TaskbarManager.Instance.SetProgressState(bIsContinuous ? TaskbarProgressBarState.Normal : TaskbarProgressBarState.Indeterminate);
		}
	}

	public void ReportOutputProgress(int progress)
	{
		// Reports that arrive before Start or after Finish are ignored.
		if (AccessoriesVm.OutputInProgress)
		{
			AccessoriesVm.OutputProgress = progress;
			if (TaskbarManager.IsPlatformSupported)
			{
				// Progress is read as a value out of 100, so 40 fills the taskbar bar to 40%.
				TaskbarManager.Instance.SetProgressValue(progress, 100);
			}
		}
	}

	public void FinishOutputProgress()
	{
		AccessoriesVm.OutputInProgress = false;
		if (TaskbarManager.IsPlatformSupported)
		{
			TaskbarManager.Instance.SetProgressState(TaskbarProgressBarState.NoProgress);
		}
	}

	public void ShowFinishPreset(bool bShow)
	{
		AccessoriesVm.FinishPresetVisible = bShow;
	}

	public void SetActiveAccessory(string id)
	{
		AccessoriesVm.ActiveAccessory = AccessoriesVm.Accessories.FirstOrDefault(x => x.Id == id);
	}

	public string GetNameById(string id)
	{
		return GetAccessoryVmById(id)?.Title;
	}

	public AccessoryVm GetAccessoryVmById(string id)
	{
		// The None sentinel is matched first, so it resolves without searching either collection.
		if (id == AccessoryVm.None.Id)
		{
			return AccessoryVm.None;
		}
		AccessoryVm accessoryVm = AccessoriesVm.Accessories.FirstOrDefault(x => x.Id == id);
		if (accessoryVm != null)
		{
			return accessoryVm;
		}
		// Returns null when neither collection holds the id, and GetNameById then returns null as
		// well.
		return AccessoriesVm.MyPlaces.FirstOrDefault(x => x.Id == id);
	}

	public void LoadAccessoryMenu(AccessoryVm accessory)
	{
		if (accessory.HasMenu)
		{
			_controller.LoadAccessoryMenu(accessory.Id);
		}
	}

	public void CancelOutput()
	{
		// Does nothing unless Start allowed cancelling and an accessory is active.
		if (AccessoriesVm.CanCancelOutput && AccessoriesVm.ActiveAccessory != null)
		{
			_controller.CancelOutput();
		}
	}

	public void RefreshMyPlaces()
	{
		_controller.RefreshMyPlaces();
	}

	public void ShowOptions(string id)
	{
		_controller.ShowOptions(id);
	}
}
}
