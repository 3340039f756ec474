/*
 * Holds the bindable state for a list of share accessories, a separate list of places and the
 * progress of the current output, and forwards user actions to the injected controller. The
 * controller side pushes data in through the load, menu, share-type and progress methods. Lookups
 * by id check the None sentinel first, then search Accessories, then MyPlaces. Output progress is
 * mirrored to the Windows taskbar only when the taskbar manager reports platform support, and
 * progress reports count only between StartOutputProgress and FinishOutputProgress.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using RestSharp.Extensions;
using SnagitCommonDotNet.Utilities;
using WPFCommonControls.ExtensionMethods;
using WPFCommonViewModel.ViewModel;
using Microsoft.WindowsAPICodePack.Taskbar;
using SnagitCommonDotNet.Utilities.Wrappers;
using ObsaDex.DependencyInjection;
using WPFCommonControls.Utilities;

namespace AccessoryManager
{
    public class AccessoriesVm : ViewModelBase, IAccessoryManagerInterop
    {
        private readonly IAccessoryManagerController _controller;
        private readonly ITaskbarManager _taskbarManager;
        private DocumentShareType _currentDocumentShareType;
        private bool _finishPresetVisible;
        private AccessoryVm _activeAccessory;
        private bool _activeOutputIsAsync;
        private bool _progressIsIndeterminate;
        private bool _outputInProgress;
        private double _outputProgress;
        private bool _canCancelOutput;
        private ObservableCollection<AccessoryVm> _accessories = new ObservableCollection<AccessoryVm>();
        private ObservableCollection<AccessoryVm> _myPlaces = new ObservableCollection<AccessoryVm>();

        public AccessoriesVm(IAccessoryManagerController controller, ITaskbarManager taskbarManager)
        {
            _controller = controller;
            _taskbarManager = taskbarManager;
        }

        public void SetCurrentShareType(DocumentShareType documentShareType)
        {
            CurrentDocumentShareType = documentShareType;
            // Asks WPF to re-evaluate every command's CanExecute now that the share type has
            // changed, instead of waiting for the next input event.
            CommandManager.InvalidateRequerySuggested();
        }

        public void LoadAccessories(List<AccessoryVm> accessories)
        {
            // Thumbnails are built and the collection is swapped on the UI thread, because
            // GenerateThumbnail creates a WPF bitmap and the new collection is bound to the view.
            // Each GenerateThumbnail call also destroys that item's icon handle.
            SnagitCommonDotNet.Utilities.UtilityMethods.CallOnUIThread(() =>
            {
                accessories.ForEach(x => x.GenerateThumbnail());
                Accessories = accessories.ToObservableCollection();
            });
        }

        public void LoadMyPlaces(List<AccessoryVm> myPlaces)
        {
            SnagitCommonDotNet.Utilities.UtilityMethods.CallOnUIThread(() =>
            {
                myPlaces.ForEach(x => x.GenerateThumbnail());
                MyPlaces = myPlaces.ToObservableCollection();
            });
        }

        public void UpdateAccessoryMenu(string accessoryId, List<AccessoryMenuItem> menuItems)
        {
            // Only Accessories is searched here, not MyPlaces.
            Accessories.FirstOrDefault(x => x.Id == accessoryId).UpdateMenu(menuItems);
        }

        public void SetOutputAsyncState(bool isAsync)
        {
            ActiveOutputIsAsync = isAsync;
        }

        public void StartOutputProgress(bool bIsContinuous, bool bCanCancel)
        {
            // A continuous operation gets a determinate bar starting at 0, and a non-continuous
            // one gets an indeterminate bar. The view and the taskbar are set the same way.
            ProgressIsIndeterminate = !bIsContinuous;
            CanCancelOutput = bCanCancel;
            OutputProgress = 0;
            // Setting this also re-queries command states through the OutputInProgress setter.
            OutputInProgress = true;
            if (_taskbarManager.GetIsPlatformSupported())
            {
                _taskbarManager.SetProgressState(bIsContinuous ? TaskbarProgressBarState.Normal : TaskbarProgressBarState.Indeterminate);
            }
        }

        public void ReportOutputProgress(int progress)
        {
            // Reports that arrive before StartOutputProgress or after FinishOutputProgress are
            // dropped.
            if (!OutputInProgress)
            {
                return;
            }

            OutputProgress = progress;
            if (_taskbarManager.GetIsPlatformSupported())
            {
                // Progress is read as a percentage: a report of 40 shows as 40 of 100 on the
                // taskbar.
                _taskbarManager.SetProgressValue(progress, 100);
            }
        }
        
        public void FinishOutputProgress()
        {
            // OutputProgress keeps its last value here; the next StartOutputProgress resets it to
            // 0.
            OutputInProgress = false;
            if (_taskbarManager.GetIsPlatformSupported())
            {
                _taskbarManager.SetProgressState(TaskbarProgressBarState.NoProgress);
            }
        }

        public void ShowFinishPreset(bool bShow)
        {
            FinishPresetVisible = bShow;
        }

        public void SetActiveAccessory(string id)
        {
            ActiveAccessory = Accessories.FirstOrDefault(x => x.Id == id);
        }

        public string GetNameById(string id)
        {
            return GetAccessoryVmById(id)?.Title;
        }

        public AccessoryVm GetAccessoryVmById(string id)
        {
            // The None sentinel is in neither collection, so its id is checked first. When both
            // lists hold the same id, Accessories wins, and an unknown id yields null.
            if (id == AccessoryVm.None.Id)
            {
                return AccessoryVm.None;
            }
            return Accessories.FirstOrDefault(x => x.Id == id) ?? MyPlaces.FirstOrDefault(x => x.Id == id);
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
            // Cancel reaches the controller only when the current output was started as
            // cancellable and an accessory is active.
            if (CanCancelOutput && ActiveAccessory != null)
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


        public ObservableCollection<AccessoryVm> Accessories
        {
            get { return _accessories; }
            set { SetProperty(ref _accessories, value, "Accessories"); }
        }

        public ObservableCollection<AccessoryVm> MyPlaces
        {
            get { return _myPlaces; }
            set
            {
                // An incoming list with the same count, whose ids all appear in the current list,
                // is ignored. No change is raised and the existing items stay. For example,
                // current {A, B} and new {B, A} leaves {A, B} in place.
                if (_myPlaces.Count == value.Count && value.All(x => _myPlaces.Any(y => y.Id == x.Id)))
                {
                    return;
                }
                _myPlaces = value;
                OnPropertyChanged("MyPlaces");
                // HasPlaces is computed from MyPlaces, so its change has to be raised here by
                // hand.
                OnPropertyChanged("HasPlaces");
            }
        }

        public bool HasPlaces
        {
            get { return MyPlaces.Count > 0; }
        }

        public DocumentShareType CurrentDocumentShareType
        {
            get { return _currentDocumentShareType; }
            set
            {
                SetProperty(ref _currentDocumentShareType, value, "CurrentDocumentShareType");
            }
        }

        public bool FinishPresetVisible
        {
            get { return _finishPresetVisible; }
            set { SetProperty(ref _finishPresetVisible, value, "FinishPresetVisible"); }
        }

        public AccessoryVm ActiveAccessory
        {
            get { return _activeAccessory; }
            set { SetProperty(ref _activeAccessory, value, "ActiveAccessory"); }
        }

        public bool ActiveOutputIsAsync
        {
            get { return _activeOutputIsAsync; }
            set { SetProperty(ref _activeOutputIsAsync, value, "ActiveOutputIsAsync"); }
        }

        public bool ProgressIsIndeterminate
        {
            get { return _progressIsIndeterminate; }
            set { SetProperty(ref _progressIsIndeterminate, value, "ProgressIsIndeterminate"); }
        }

        public bool OutputInProgress
        {
            get { return _outputInProgress; }
            set
            {
                if (SetProperty(ref _outputInProgress, value, "OutputInProgress"))
                {
                    // This runs only when the value actually changes, and it re-queries all
                    // command CanExecute states at once.
                    CommandManager.InvalidateRequerySuggested();
                }
            }
        }

        public double OutputProgress
        {
            get { return _outputProgress; }
            set { SetProperty(ref _outputProgress, value, "OutputProgress"); }
        }

        public bool CanCancelOutput
        {
            get { return _canCancelOutput; }
            set { SetProperty(ref _canCancelOutput, value, "CanCancelOutput"); }
        }
        
        public bool IdSupportsDocType(string id, DocumentShareType docType)
        {
            // HasFlag treats ShareTypes as a bit set, so an accessory supports docType only if
            // every bit of docType is set in it. The None id passes for any type.
            return id == AccessoryVm.None.Id ||
                   Accessories.Any(accessory => accessory.Id == id && accessory.ShareTypes.HasFlag(docType)) ||
                   MyPlaces.Any(accessory => accessory.Id == id && accessory.ShareTypes.HasFlag(docType));
        }
    }
}
