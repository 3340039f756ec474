/*
 * Keeps the single list of outputs that the UI binds to and answers ID lookups against it.
 * Built-in outputs are added one at a time through LoadBuiltInOutput. Installed outputs are found
 * as subfolders of the output install directory and handed to the feature resolver; they reach the
 * list through OnOutputsResolved, which the constructor subscribes. Every change to
 * ViewModel.Outputs runs through UtilityMethods.CallOnUIThread and ends with NotifyOutputsUpdated,
 * and the lookups, registry option sync and per-output commands all work from that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AccessoryManager;
using SnagitCommonDotNet.Outputs.Installer;
using SnagitCommonDotNet.Outputs.Resolver;
using SnagitCommonDotNet.Outputs.Updater;
using SnagitCommonDotNet.Outputs.Utilities;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.Wrappers;
using ObsaDex.ExtensibilityFramework.Composition;
using ObsaDex.ExtensibilityFramework.Plugins;
using ObsaDex.ExtensibilityFramework.Plugins.Output;
using WPFCommonViewModel.Command;

namespace SnagitCommonDotNet.Outputs
{
    /// <summary>
    /// Handles loading, ordering and configuring the available outputs
    /// </summary>
    public class OutputManager : IOutputManager, IOutputManagerInterop
    {
        #region Fields

        /// <summary>
        /// Plugin IDs whose options dialog needs a preparation step from the controller first; see
        /// ShowOutputOptions.
        /// </summary>
        internal const string ScreencastOutputPluginId = "{672CDBDB-0270-4eb9-83EC-216377522D21}";
        internal const string RelayOutputPluginId = "{094AE5CB-62E5-4845-8ED6-617D9FE893DD}";
        /// <summary>
        /// IDs of the two outputs whose option view models are kept in step with registry values by
        /// RefreshRegistryOutputOptions and CommitRegistryOutputOptions.
        /// </summary>
        private const string EmailOptionsId = "25231";
        private const string ClipboardOptionsId = "25234";

        private readonly IOutputController _controller;
        private readonly IFeatureResolver _resolver;
        private readonly ISnagitPaths _snagitPaths;
        private readonly IFeatureProvider _featureProvider;
        private readonly IOutputInstaller _outputInstaller;
        private readonly IOutputUpdater _outputUpdater;
        private readonly IRegistryConfig _registry;
        #endregion

        /// <summary>
        /// Represents the ViewModel associated with this controller
        /// </summary>
        public OutputsViewModel ViewModel
        {
            get;
        }

        public OutputManager(IOutputController controller, IFeatureResolver resolver, 
            ISnagitPaths snagitPaths, IFeatureProvider featureProvider, IOutputInstaller outputInstaller,
            IOutputUpdater outputUpdater, IRegistryConfig registry, IDirectory directory)
        {
            _controller = controller;
            _resolver = resolver;
            _snagitPaths = snagitPaths;
            _featureProvider = featureProvider;
            _outputInstaller = outputInstaller;
            _outputUpdater = outputUpdater;
            _registry = registry;

            // The install directory is created before its write permission is tested, so a missing
            // folder does not by itself disable editing.
            string installDirectory = _snagitPaths.OutputInstallDirectory;
            directory.CreateDirectoryIfItDoesntExist(installDirectory);

            // CanEditOutputs is computed once here and needs all three: a writable install
            // directory, an updater that allows updates (no blocking registry flag and no beta),
            // and the AllowOutputManager registry value. The update-check command is enabled only
            // while it is true.
            ViewModel = new OutputsViewModel
            {
                CanEditOutputs = directory.CanWriteToDirectory(installDirectory)
                    && _outputUpdater.CanUpdateOutputs()
                    && _registry.GetValue(BoolItem.AllowOutputManager),
                CheckForOutputUpdates = new RelayCommand(
                    execute: () =>
                    {
                        // Passes the live Outputs collection, so the updater writes latest version
                        // and update state straight onto the listed view models.
                        _outputUpdater.CheckForOutputUpdatesAsync(ViewModel.Outputs); 
                    },
                    canExecute: () =>
                    {
                        return ViewModel.CanEditOutputs;
                    }
                )
            };

            // Subscribed last because the handler adds to ViewModel.Outputs, which must exist
            // before any resolution is reported.
            _resolver.OutputsResolved += OnOutputsResolved;
        }

        //load the built in type plugins: email, ftp, clipboard, file, print
        public void LoadBuiltInOutput(string id, string title, string description, IntPtr iconHandle,
            DocumentShareType shareTypes)
        {
            UtilityMethods.CallOnUIThread(() =>
            {
                // Built-ins are deduplicated by OutputId, so a second call with the same ID leaves
                // the list unchanged.
                if (ViewModel.Outputs.All(y => y.OutputId != id))
                {
                    var outputVM = new OutputViewModel(id, title, description, iconHandle, shareTypes);
                    ViewModel.Outputs.Add(outputVM);
                    ViewModel.NotifyOutputsUpdated();
                }
                // The icon handle is destroyed in both branches, including when the ID is already
                // listed, so the caller gives up the handle on this call and must not use or free
                // it afterwards.
                NativeMethods.DestroyIcon(iconHandle);
            });
        }

        //resolve the other types of plugins
        public async void LoadInstalledOutputs()
        {
            // A missing or unreadable install directory is swallowed here, so the sort below still
            // orders whatever outputs are already listed, such as the built-ins.
            try
            {
                var outputDirInfo = new System.IO.DirectoryInfo(_snagitPaths.OutputInstallDirectory);
                var outputDirs = outputDirInfo.GetDirectories()
                    .Where(dir => dir.Name != OutputInstaller.PendingInstallDirectoryName) //A plugin can't be an output if it's in the InstallDirectory
                    .Select(x => x.FullName);
                // OnOutputsResolved, subscribed in the constructor, is what adds resolved outputs
                // to the list.
                await _resolver.ResolveFeaturesInDirectoriesAsync(outputDirs);
            }
            catch (UnauthorizedAccessException) { }
            catch (System.IO.DirectoryNotFoundException) { }

            UtilityMethods.CallOnUIThread(() =>
            {
                // The sort key is the position of PluginId in DefaultOutputOrder, and an ID not in
                // that list gets Count, 16, so it sorts after every listed one. For example,
                // PluginId "25231" gets key 1 and lands after "25235", which gets key 0.
                ViewModel.Outputs.Sort(item => {
                    int index = DefaultOutputOrder.IndexOf(item.PluginId);
                    if (index == -1)
                        return DefaultOutputOrder.Count;
                    return index;
                });
                ViewModel.NotifyOutputsUpdated();
            });
        }

        /// <summary>
        /// Display order for known plugin IDs, using values from OutputIdProvider: FileId first,
        /// then EmailId, FtpId, ProgramId, ClipboardId and PrintId, followed by the GUID IDs.
        /// </summary>
        private static readonly List<string> DefaultOutputOrder = new List<string>() {
            "25235",
            "25231",
            "25232",
            "25233",
            "25234",
            "25239",
            "{0BBFE402-CCA1-4f64-9322-13B66D841049}",
            "{25D005BF-FE63-4cce-AA25-CE952B1D9381}",
            "{54050FBB-F2AE-404b-8BFD-7EE3EC784A52}",
            "{7E230376-4C82-4539-A828-CE1BB88A8F9F}",
            "{672CDBDB-0270-4eb9-83EC-216377522D21}",
            "{293600C7-E7B6-4f06-9329-D8522A33C7E8}",
            "{094AE5CB-62E5-4845-8ED6-617D9FE893DD}",
            "{841BFDCA-6A9A-4EBC-BC7E-194AA5DCE428}",
            "{94330D48-EB33-49BB-87F1-AD8C0352C010}",
            "{F7CA46A9-ACA5-45A6-967E-03FF5A282D01}"
        };

        /// <summary>
        /// Adds each resolved output whose PluginId is not already listed and wires its commands.
        /// Options are enabled only when the output reports HasOptions, uninstall records whether
        /// the installer left it pending, and update hands the view model to the updater. A failure
        /// building one view model skips only that output, and the view is notified once after the
        /// whole batch.
        /// </summary>
        private void OnOutputsResolved(object sender, OutputsResolvedEventArgs args)
        {
            UtilityMethods.CallOnUIThread(() =>
            {
                foreach (var output in args.Outputs)
                {
                    if (ViewModel.Outputs.All(y => y.PluginId != output.PluginId))
                    {
                        try
                        {
                            var outputVm = new OutputViewModel(output);
                            outputVm.ShowOptionsCommand = new RelayCommand(
                                execute: () => { ShowOutputOptions(output); },
                                canExecute: () => { return outputVm.HasOptions; }
                            );
                            outputVm.UninstallOutputCommand = new RelayCommand(execute: () =>
                            {
                                outputVm.IsPendingUninstall = _outputInstaller.UninstallOutput(outputVm.PluginId, showUI: true);
                            });
                            outputVm.UpdateOutputCommand = new RelayCommand(execute: () =>
                            {
                                _outputUpdater.UpdateOutputAsync(outputVm);
                            });
                            ViewModel.Outputs.Add(outputVm);
                        }
                        catch { /* this exception is already logged */ }
                    }
                }
                ViewModel.NotifyOutputsUpdated();
            }, blocksUIThread: true);
        }

        /// <summary>
        /// Returns OutputViewModel.None for the None ID before searching, then matches OutputId
        /// ignoring case; an unknown ID gives null.
        /// </summary>
        public OutputViewModel GetOutputVmById(string outputId)
        {
            if (outputId == OutputViewModel.None.OutputId)
                return OutputViewModel.None;

            return ViewModel.Outputs.FirstOrDefault(x => string.Equals(x.OutputId, outputId, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Returns without showing options when the controller's preparation for the screencast or
        /// relay output reports false. Any other plugin ID goes straight to ShowOptions, whose
        /// exceptions are swallowed.
        /// </summary>
        private void ShowOutputOptions(ObsaDexOutput output)
        {
            //Some outputs require us to do some validation before showing options
            if (output.PluginId == ScreencastOutputPluginId)
            {
                if (!_controller.PrepareScreencast())
                    return;
            }
            else if (output.PluginId == RelayOutputPluginId)
            {
                if (!_controller.PrepareRelay())
                    return;
            }

            try
            {
                output.ShowOptions();
            }
            catch { /* this exception is already logged */ }
        }

        /// <summary>
        /// The None placeholder supports every document type. Otherwise the ID must match OutputId
        /// exactly, case included, and ShareTypes must contain every flag set in docType; per
        /// Enum.HasFlag, a docType of zero matches any listed output.
        /// </summary>
        public bool IdSupportsDocType(string outputId, DocumentShareType docType)
        {
            if (outputId == OutputViewModel.None.OutputId)
                return true;

            return ViewModel.Outputs.Any(output => output.OutputId == outputId && output.ShareTypes.HasFlag(docType));
        }

        /// <summary>
        /// Copies the email and clipboard option values from the registry into their view models,
        /// and CommitRegistryOutputOptions writes them back. Both expect those two outputs to be
        /// listed already, with Options of the matching view model type.
        /// </summary>
        public void RefreshRegistryOutputOptions()
        {
            var outputVm = GetOutputVmById(EmailOptionsId);
            (outputVm.Options as EmailOptionsViewModel).PasteAsHTML = _registry.GetValue(BoolItem.EmailOutputOptionsUseHtml);
            (outputVm.Options as EmailOptionsViewModel).EmbedImagesInEmail = _registry.GetValue(BoolItem.EmailOutputOptionEmbedImages);

            outputVm = GetOutputVmById(ClipboardOptionsId);
            (outputVm.Options as ClipboardOptionsViewModel).PreventClipboardTransparency = _registry.GetValue(BoolItem.ClipboardOutputOptionPreventTransparency);
        }

        public void CommitRegistryOutputOptions()
        {
            var outputVm = GetOutputVmById(EmailOptionsId);
            _registry.SetValue(BoolItem.EmailOutputOptionsUseHtml, (outputVm.Options as EmailOptionsViewModel).PasteAsHTML);
            _registry.SetValue(BoolItem.EmailOutputOptionEmbedImages, (outputVm.Options as EmailOptionsViewModel).EmbedImagesInEmail);

            outputVm = GetOutputVmById(ClipboardOptionsId);
            _registry.SetValue(BoolItem.ClipboardOutputOptionPreventTransparency, (outputVm.Options as ClipboardOptionsViewModel).PreventClipboardTransparency);
        }

        /// <summary>
        /// Looks the output up among all loaded modules by PluginId, ignoring case, rather than in
        /// the UI list. An unknown ID, no declared formats or no image support give a container
        /// whose Values is null; otherwise Values holds the extensions of every image format,
        /// flattened in format order.
        /// </summary>
        public StringListContainer GetSupportedImageExtensions(string pluginId)
        {
            var output = _featureProvider.GetModules<ObsaDexOutput>()?
                .FirstOrDefault(x => string.Equals(x.PluginId, pluginId, StringComparison.OrdinalIgnoreCase));

            if (output?.SupportedFileFormats == null || !output.SupportsImages)
                return new StringListContainer();

            var imageFormats = output.SupportedFileFormats
                .Where(x => x.IsOfType(FileFormatType.ImageFormat));

            return new StringListContainer
            {
                Values = imageFormats.SelectMany(x => x.GetExtensions())
                                .ToList()
            };
        }

        /// <summary>
        /// Case-insensitive PluginId match against the listed outputs only.
        /// </summary>
        public bool IsValidPluginId(string pluginId)
        {
            return ViewModel.Outputs.Any(x => string.Equals(x.PluginId, pluginId, StringComparison.OrdinalIgnoreCase));
        }

        public bool CanEditOutputs()
        {
            return ViewModel.CanEditOutputs;
        }

        /// <summary>
        /// Tries the title of the listed view model whose OutputId matches first. It then falls
        /// back to the Name of the loaded module whose PluginId matches exactly.
        /// </summary>
        public string GetOutputTitleById(string pluginId)
        {
            var outputVM = GetOutputVmById(pluginId);
            return outputVM?.Title ?? _featureProvider.GetModules<ObsaDexOutput>().FirstOrDefault(x => x.PluginId == pluginId)?.Name;
        }

        /// <summary>
        /// Delegates to ObsaDexOutputUtils, which resolves its own services from the dependency
        /// container.
        /// </summary>
        public string GetOutputIconLocationById(string outputId)
        {
            return ObsaDexOutputUtils.GetIconLocationForOutput(outputId);
        }
    }
}
