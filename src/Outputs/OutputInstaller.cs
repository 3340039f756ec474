/*
 * Installs, stages and removes output plugin packages, which are zip files with the .tscplugin
 * extension. Install requests go into a locked queue that a background thread drains one at a
 * time. For each request, the worker unzips the package into a fixed temp folder and reads its
 * metadata, checking the signature when UI is shown. The package is then moved straight into the
 * install directory, or staged under PendingInstall with a marker when that plugin's folder
 * already exists. Removal is deferred in the same way through a pending.delete marker, and
 * DoPendingOutputOperations later applies deletions first and staged installs second.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Windows;
using SnagitCommonDotNet.Outputs.Dialogs;
using SnagitCommonDotNet.Outputs.Installer;
using SnagitCommonDotNet.Outputs.Resolver;
using SnagitCommonDotNet.Outputs.Utilities;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.Wrappers;
using ObsaDex.ExtensibilityFramework.Composition;
using ObsaDex.ExtensibilityFramework.Plugins.Output;
using WPFCommonControls.ExtensionMethods;

namespace SnagitCommonDotNet.Outputs
{
    internal class OutputInstaller : IOutputInstaller, IOutputInstallerInterop, ISilentOutputInstaller
    {
        /// <summary>
        /// One queued request; ShowUI stays settable so an accepted restart prompt can silence
        /// every request still waiting.
        /// </summary>
        private class OutputInstallParameters
        {
            public OutputInstallParameters(string filePath, bool overwriteExisting, bool showUI)
            {
                FilePath = filePath;
                OverwriteExisting = overwriteExisting;
                ShowUI = showUI;
            }

            public string FilePath { get; }
            public bool OverwriteExisting { get; }
            public bool ShowUI { get; set; }
        }

        /// <summary>
        /// Empty marker files whose presence alone flags a folder for deletion or for promotion out
        /// of the pending area.
        /// </summary>
        private const string PendingDeleteMarker = "pending.delete";
        private const string PendingInstallMarker = "pending.install";
        /// <summary>
        /// The PendingInstall folder under the output install directory, fixed at construction,
        /// where packages wait when their plugin folder already exists.
        /// </summary>
        private readonly string _pendingInstallDirectory;
        public const string PackageExtension = ".tscplugin";
        public const string PendingInstallDirectoryName = "PendingInstall";
        /// <summary>
        /// Guards the queue, the _installationThread field and ShowUI changes on queued requests.
        /// </summary>
        private readonly object _queueLock = new object();

        private readonly Queue<OutputInstallParameters> _queuedOutputs =
            new Queue<OutputInstallParameters>();

        private readonly IOutputController _controller;
        private readonly IFeatureResolver _resolver;
        private readonly IFeatureProvider _featureProvider;
        private readonly ParentHandleProvider _parentHandleProvider;
        private readonly IDirectory _directory;
        private readonly ISnagitPaths _snagitPaths;
        private readonly IOutputDownloader _downloader;
        private readonly IErrorDialog _errorDialog;

        /// <summary>
        /// The worker draining the queue; null or not alive means QueueOutputInstallation must
        /// start a new one.
        /// </summary>
        private Thread _installationThread;

        /// <summary>
        /// Raised on the draining thread after each dequeued request returns from
        /// DoOutputInstallation, including its early returns on failure.
        /// </summary>
        public event EventHandler InstallationComplete;

        public OutputInstaller(IOutputController controller, IFeatureResolver resolver,
            IFeatureProvider featureProvider, ParentHandleProvider parentHandleProvider, IDirectory directory,
            ISnagitPaths snagitPaths, IOutputDownloader downloader, IErrorDialog errorDialog)
        {
            _controller = controller;
            _resolver = resolver;
            _featureProvider = featureProvider;
            _parentHandleProvider = parentHandleProvider;
            _directory = directory;
            _snagitPaths = snagitPaths;
            _downloader = downloader;
            _errorDialog = errorDialog;
            _pendingInstallDirectory = Path.Combine(_snagitPaths.OutputInstallDirectory, PendingInstallDirectoryName);
        }

        /// <summary>
        /// Only the extension is checked, with a case-sensitive comparison; other files are
        /// dropped, showing the old-plugin error only with UI. User installs never overwrite an
        /// existing plugin folder at once.
        /// </summary>
        public void InstallOutput(string packageFilePath, bool showUI)
        {
            if (Path.GetExtension(packageFilePath) == PackageExtension)
                QueueOutputInstallation(packageFilePath, false, showUI);
            else
            {
                if (showUI)
                    ShowError(GenericError.OldPlugin);
            }
        }

        private void QueueOutputInstallation(string packageFilePath, bool forceInstallOverExisting, bool showUI)
        {
            lock (_queueLock)
            {
                _queuedOutputs.Enqueue(new OutputInstallParameters(packageFilePath, forceInstallOverExisting,
                    showUI));

                // Under the lock: a worker that has found the queue empty has cleared the field.
                if (_installationThread == null || !_installationThread.IsAlive)
                {
                    _installationThread = new Thread(InstallQueuedOutputs);
                    _installationThread.Start();
                }
            }
        }

        /// <summary>
        /// Takes one request under the lock, installs it outside the lock so new requests can queue
        /// meanwhile, then recurses until the queue is empty, one stack frame per request. On an
        /// empty queue the field is cleared only by the thread it names, so a drain called from
        /// PromptToRestartSnagit leaves the worker's record alone.
        /// </summary>
        private void InstallQueuedOutputs()
        {
            OutputInstallParameters outputInstallParameters = null;
            lock (_queueLock)
            {
                if (_queuedOutputs.Any())
                    outputInstallParameters = _queuedOutputs.Dequeue();
                else if (Thread.CurrentThread == _installationThread)
                    _installationThread = null;
            }

            if (outputInstallParameters != null)
            {
                DoOutputInstallation(outputInstallParameters.FilePath,
                    outputInstallParameters.OverwriteExisting, outputInstallParameters.ShowUI);
                InstallationComplete?.Invoke(this, EventArgs.Empty);
                InstallQueuedOutputs();
            }
        }

        private void DoOutputInstallation(string packageFilePath, bool forceInstallOverExisting, bool showUI)
        {
            // Relative paths resolve against the current working directory.
            if (!Path.IsPathRooted(packageFilePath))
                packageFilePath = Path.GetFullPath(packageFilePath);

            // A package that cannot be extracted is abandoned without any message, even when
            // showUI is set.
            if (!UnzipPackageIntoTemp(packageFilePath, out var unzippedPackage)) return;

            string pluginId;
            try
            {
                var metadataReader = new PluginMetadataReader(unzippedPackage);
                // The signature check runs only when UI is shown, so default installs skip it; a
                // Yes answer to the unsigned warning ends the installation here, and any other
                // answer carries on.
                if (showUI && !_controller.VerifySignature(metadataReader.GetMainPluginDllPath()))
                {
                    var packageName = Path.GetFileName(packageFilePath);
                    if (ShowError(ContextSensitiveError.PluginNotSigned, packageName))
                        return;
                }
                pluginId = metadataReader.GetPluginId();
            }
            catch (InvalidPluginException)
            {
                _directory.DeleteIfExists(unzippedPackage);
                if (showUI)
                    ShowError(GenericError.InvalidPlugin);
                return;
            }
            catch (IncompatiblePluginException)
            {
                _directory.DeleteIfExists(unzippedPackage);
                if (showUI)
                    ShowError(GenericError.IncompatiblePlugin);
                return;
            }

            // The plugin id read from the metadata names the plugin's folder, giving one folder
            // per id.
            var outputInstallDir = Path.Combine(_snagitPaths.OutputInstallDirectory, pluginId);
            if (!_directory.Exists(outputInstallDir))
                InstallOutputNow(unzippedPackage, pluginId, outputInstallDir, showUI);
            else
            {
                // Only InstallDefaultOutputs passes force, replacing the folder at once, while
                // user installs over an existing plugin are staged for the next run.
                if (forceInstallOverExisting)
                {
                    _directory.DeleteIfExists(outputInstallDir);
                    InstallOutputNow(unzippedPackage, pluginId, outputInstallDir, showUI);
                }
                else
                    InstallOutputOnNextRun(unzippedPackage, pluginId, outputInstallDir, showUI);
            }
        }

        /// <summary>
        /// Stages the package under PendingInstall/&lt;pluginId&gt; and marks the current plugin
        /// folder for deletion, so the next DoPendingOutputOperations swaps them. The three
        /// directory steps short-circuit: the first that returns false skips the rest, and with UI
        /// a permissions error is shown.
        /// </summary>
        private void InstallOutputOnNextRun(string unzippedPackage, string pluginId, string oldOutputInstallDir,
            bool showUI)
        {
            var pendingInstallDir = Path.Combine(_pendingInstallDirectory, pluginId);
            if (_directory.CreateDirectoryIfItDoesntExist(_pendingInstallDirectory) &&
                _directory.DeleteIfExists(pendingInstallDir) &&
                _directory.Move(unzippedPackage, pendingInstallDir))
            {
                // DoPendingInstallOperations promotes only folders holding this marker; unmarked
                // ones are discarded along with the pending area.
                File.Create(Path.Combine(pendingInstallDir, PendingInstallMarker)).Close();
                UninstallOutputOnNextRun(oldOutputInstallDir);
                if (showUI)
                    PromptToRestartSnagit(pluginId);
            }
            else
            {
                if (showUI)
                    ShowInstallPermissionsError();
            }
        }

        /// <summary>
        /// If the user accepts the dialog, every waiting request is switched to silent, the queue
        /// is drained on this thread, and only then is a restart attempted. The output passed to
        /// the dialog is null when no loaded module has this id.
        /// </summary>
        private void PromptToRestartSnagit(string pluginId)
        {
            UtilityMethods.CallOnUIThread(() =>
            {
                var output = _featureProvider.GetModules<ObsaDexOutput>().FirstOrDefault(x => x.PluginId == pluginId);
                if (new OutputInstalledDialog(output, true).ShowDialog(_parentHandleProvider.Handle) == true)
                {
                    lock (_queueLock)
                    {
                        foreach (var x in _queuedOutputs)
                            x.ShowUI = false;
                    }

                    InstallQueuedOutputs();
                    _controller.TryToRestartSnagit();
                }
            }, true);
        }

        /// <summary>
        /// Subscribing to OutputsResolved before starting the asynchronous resolution means this
        /// resolution's event cannot be missed.
        /// </summary>
        private void InstallOutputNow(string unzippedPackage, string pluginId, string outputInstallDir, bool showUI)
        {
            if (_directory.Move(unzippedPackage, outputInstallDir))
            {
                if (showUI)
                    _resolver.OutputsResolved += OnOutputsResolved;
                _resolver.ResolveFeaturesInDirectoryAsync(outputInstallDir);
                _controller.NotifyOutputInstalled(pluginId);
            }
            else
            {
                if (showUI)
                    ShowInstallPermissionsError();
            }
        }

        /// <summary>
        /// Loads an already installed plugin from its folder without touching any files.
        /// </summary>
        public void LoadInstalledOutput(string pluginId)
        {
            var outputInstallDir = Path.Combine(_snagitPaths.OutputInstallDirectory, pluginId);
            _resolver.ResolveFeaturesInDirectoryAsync(outputInstallDir);
        }

        /// <summary>
        /// Deletions run before installs. An IO or access error abandons whatever work remains,
        /// without any message, and the markers stay for a later call.
        /// </summary>
        public void DoPendingOutputOperations()
        {
            try
            {
                DoPendingDeleteOperations();
                DoPendingInstallOperations();
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        public void InstallDefaultOutputs()
        {
            // Runs only until the registry flag is set.
            if (RegistryConfig.GetValue(BoolItem.DefaultOutputsInstalled))
                return;
            // Set only when every step succeeded, so a failed one is tried again at the next start.
            var allInstalled = true;
            try
            {
                // Plugins copied from the previous install directory are in place first, and the
                // defaults installed below replace any with the same id.
                var previousInstallDirectory = _snagitPaths.PreviousOutputInstallDirectory;
                if (_directory.Exists(previousInstallDirectory))
                    _directory.Copy(previousInstallDirectory, _snagitPaths.OutputInstallDirectory);

                var defaultOutputsDir = new DirectoryInfo(_snagitPaths.DefaultOutputsDirectory);
                foreach (var packageFile in defaultOutputsDir.GetFiles($"*{PackageExtension}"))
                    try
                    {
                        // Forced and without UI, so an existing folder of the same id is replaced
                        // at once; a throwing package clears the flag but does not stop the
                        // others, while early returns such as an unreadable zip do not count as
                        // failures.
                        DoOutputInstallation(packageFile.FullName, true, false);
                    }
                    catch
                    {
                        allInstalled = false;
                    }

            }
            catch
            {
                allInstalled = false;
            }
            if (allInstalled)
                RegistryConfig.SetValue(BoolItem.DefaultOutputsInstalled, true);
        }

        /// <summary>
        /// Deletes the whole output install directory, then the root above it only when no other
        /// subdirectories remain there.
        /// </summary>
        public void UninstallOutputs()
        {
            _directory.DeleteIfExists(_snagitPaths.OutputInstallDirectory);
            var obsadexDirectory = _snagitPaths.OutputInstallRootDirectory;
            if (!_directory.GetDirectories(obsadexDirectory).Any())
                _directory.DeleteIfExists(obsadexDirectory);
        }

        /// <summary>
        /// A loaded plugin is only marked for deletion on the next run, while a folder with no
        /// loaded module is deleted at once. With UI, the dialog decides between marking plus a
        /// restart attempt, marking only, or cancelling; false is returned only on cancel.
        /// </summary>
        public bool UninstallOutput(string pluginId, bool showUI)
        {
            var output = _featureProvider.GetModules<ObsaDexOutput>()?.FirstOrDefault(x => x.PluginId == pluginId);
            var outputDirectory = Path.Combine(_snagitPaths.OutputInstallDirectory, pluginId);
            if (output != null)
            {
                if (showUI)
                {
                    var result = AskToUninstall(output.Name);
                    if (result == UninstallOutputDialogResult.UninstallAndRestart)
                    {
                        UninstallOutputOnNextRun(outputDirectory);
                        _controller.TryToRestartSnagit();
                        return true;
                    }

                    if (result == UninstallOutputDialogResult.Uninstall)
                    {
                        UninstallOutputOnNextRun(outputDirectory);
                        return true;
                    }
                    return false;
                }

                UninstallOutputOnNextRun(outputDirectory);
            }
            else
            {
                _directory.DeleteIfExists(outputDirectory);
            }

            return true;
        }

        /// <summary>
        /// The silent interface variant: no dialogs, so a loaded plugin is always marked.
        /// </summary>
        void ISilentOutputInstaller.UninstallOutput(string pluginId)
        {
            UninstallOutput(pluginId, false);
        }

        // The dialogs are reached only through these helpers, so that the install and uninstall
        // paths also run where WPF is absent: a helper is compiled only when its dialog shows.
        private void ShowError(GenericError error) => _errorDialog.Show(error);

        /// <returns>true when the user answers Yes</returns>
        private bool ShowError(ContextSensitiveError error, string data) => _errorDialog.Show(error, data) == MessageBoxResult.Yes;

        /// <summary>
        /// Shows the dialog modally without the owner handle that the installed dialogs use.
        /// </summary>
        private static UninstallOutputDialogResult AskToUninstall(string outputName)
        {
            var uninstallOutputDialog = new UninstallOutputDialog(outputName);
            uninstallOutputDialog.ShowDialog();
            return uninstallOutputDialog.Result;
        }

        /// <summary>
        /// Also used internally when a move or staging step returns false.
        /// </summary>
        public void ShowInstallPermissionsError()
        {
            _errorDialog.Show(GenericError.NoPermissionToInstallPlugin);
        }

        /// <summary>
        /// File.Create throws when the plugin folder does not exist.
        /// </summary>
        private static void UninstallOutputOnNextRun(string outputDir)
        {
            File.Create(Path.Combine(outputDir, PendingDeleteMarker)).Close();
        }

        /// <summary>
        /// Removes every plugin folder holding a pending.delete marker, together with its contents.
        /// A missing install directory makes GetDirectories throw, which DoPendingOutputOperations
        /// swallows, so staged installs are skipped too.
        /// </summary>
        private void DoPendingDeleteOperations()
        {
            var outputInstallDir = new DirectoryInfo(_snagitPaths.OutputInstallDirectory);
            var outputDirs = outputInstallDir.GetDirectories();
            foreach (var outputDir in outputDirs)
            {
                var deleteMarkerFiles = outputDir.GetFiles(PendingDeleteMarker);
                if (deleteMarkerFiles.Length!=0)
                    outputDir.Delete(true);
            }
        }

        /// <summary>
        /// For each staged folder with a marker, the marker is deleted and the existing plugin
        /// folder removed, then the staged folder moves into its place under the same name. The
        /// whole PendingInstall area is deleted afterwards, dropping unmarked folders.
        /// </summary>
        private void DoPendingInstallOperations()
        {
            if (!_directory.Exists(_pendingInstallDirectory))
                return;

            var pendingInstallDir = new DirectoryInfo(_pendingInstallDirectory);
            var pendingInstallDirs = pendingInstallDir.GetDirectories();
            foreach (var pendingInstallSubDir in pendingInstallDirs)
            {
                var markerFiles = pendingInstallSubDir.GetFiles(PendingInstallMarker);
                if (markerFiles.Length!=0)
                {
                    foreach (var x in markerFiles)
                        x.Delete();
                    var outputInstallDir = Path.Combine(_snagitPaths.OutputInstallDirectory,
                        pendingInstallSubDir.Name);
                    _directory.DeleteIfExists(outputInstallDir);
                    pendingInstallSubDir.MoveTo(outputInstallDir);
                }
            }
            pendingInstallDir.Delete(true);
        }

        /// <summary>
        /// Shows the installed dialog for the first resolved output, then unsubscribes, so each
        /// subscription serves one install; First throws when Outputs is empty.
        /// </summary>
        private void OnOutputsResolved(object sender, OutputsResolvedEventArgs args)
        {
            UtilityMethods.CallOnUIThread(() =>
                new OutputInstalledDialog(args.Outputs.First(), false).ShowDialog(_parentHandleProvider.Handle), true);
            _resolver.OutputsResolved -= OnOutputsResolved;
        }

        /// <summary>
        /// Every package goes to the same temp folder, cleared first because ExtractToDirectory
        /// throws when a target file already exists. Any extraction error, such as a missing file
        /// or a non-zip package, returns false.
        /// </summary>
        private bool UnzipPackageIntoTemp(string packageFilePath, out string unzippedPackage)
        {
            unzippedPackage = Path.Combine(Path.GetTempPath(), "TscOutputTemp");

            _directory.DeleteIfExists(unzippedPackage);
            try
            {
                ZipFile.ExtractToDirectory(packageFilePath, unzippedPackage);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
