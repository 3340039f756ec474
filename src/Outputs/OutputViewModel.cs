using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using AccessoryManager;
using SnagitCommonDotNet.Outputs.Updater;
using SnagitCommonDotNet.Outputs.Utilities;
using ObsaDex.ExtensibilityFramework.Plugins.Output;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.Outputs
{
    /// <summary>
    /// One output as the options page and the output lists show it: a built-in output that the host
    /// loads, or an output that a plugin installed.
    /// </summary>
    public class OutputViewModel : ViewModelBase, IOutputUpdateInfo
    {
        private static readonly IOutputIdProvider OutputIds = new OutputIdProvider();

        /// <summary>
        /// No output; its id "0" is the one the accessories use for None.
        /// </summary>
        public static readonly OutputViewModel None = new OutputViewModel(AccessoryVm.None.Id,
            AccessoryVm.None.Title, string.Empty, IntPtr.Zero, DocumentShareType.ImageAndVideoShareType);

        private readonly ObsaDexOutput _output;
        // Held as object so the class loads where WPF is absent; the icon is made only from a handle.
        private object _icon;
        private bool _isPendingUninstall;
        private Version _latestAvailableVersion;
        private UpdateState _currentUpdateState;

        /// <summary>
        /// A built-in output. The icon is copied now because the caller destroys the handle; the
        /// three outputs with settings in the registry get their options view model.
        /// </summary>
        public OutputViewModel(string id, string title, string description, IntPtr iconHandle, DocumentShareType shareTypes)
        {
            OutputId = id;
            PluginId = id;
            Title = title;
            Description = description;
            ShareTypes = shareTypes;
            if (iconHandle != IntPtr.Zero)
                _icon = CreateIcon(iconHandle);

            if (id == OutputIds.EmailId)
                Options = new EmailOptionsViewModel();
            else if (id == OutputIds.ClipboardId)
                Options = new ClipboardOptionsViewModel();
            else if (id == OutputIds.ProgramId)
                Options = new ProgramOutputOptionsViewModel();
            HasOptions = Options != null;
        }

        /// <summary>
        /// An output from an installed plugin; its version is the plugin assembly's.
        /// </summary>
        public OutputViewModel(ObsaDexOutput output)
        {
            _output = output;
            OutputId = output.Id;
            PluginId = output.PluginId;
            Title = output.Name;
            Description = output.Description;
            ShareTypes = (output.SupportsImages ? DocumentShareType.ImageShareType : DocumentShareType.NoShareType)
                         | (output.SupportsVideo ? DocumentShareType.VideoShareType : DocumentShareType.NoShareType);
            HasOptions = output.HasOptions;
            CurrentVersion = output.GetType().Assembly.GetName().Version;
        }

        private static object CreateIcon(IntPtr iconHandle)
        {
            return Imaging.CreateBitmapSourceFromHIcon(iconHandle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }

        public string OutputId { get; }
        public string PluginId { get; }
        public string Title { get; }
        public string Description { get; }
        public DocumentShareType ShareTypes { get; }
        public bool HasOptions { get; }

        /// <summary>
        /// The options shown in the options page; null when the output shows its own.
        /// </summary>
        public OutputOptionsViewModel Options { get; }

        /// <summary>
        /// A plugin output's icon is read from its install folder when first asked for.
        /// </summary>
        public BitmapSource Icon => (BitmapSource)(_icon ?? (_output == null ? null : _icon = ObsaDexOutputUtils.GetIconForOutput(_output)));

        /// <summary>
        /// The plugin's menu entries; null for outputs without a menu.
        /// </summary>
        public IEnumerable<OutputMenuItem> Menu => _output?.Menu;

        public bool IsPendingUninstall
        {
            get { return _isPendingUninstall; }
            set { SetProperty(ref _isPendingUninstall, value); }
        }

        public Version CurrentVersion { get; }

        public Version LatestAvailableVersion
        {
            get { return _latestAvailableVersion; }
            set { SetProperty(ref _latestAvailableVersion, value); }
        }

        public UpdateState CurrentUpdateState
        {
            get { return _currentUpdateState; }
            set { SetProperty(ref _currentUpdateState, value); }
        }

        public RelayCommand ShowOptionsCommand { get; set; }
        public RelayCommand UninstallOutputCommand { get; set; }
        public RelayCommand UpdateOutputCommand { get; set; }
    }
}
