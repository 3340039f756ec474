/*
 * Checks installed outputs against a downloaded manifest and updates one output at a time.
 * CheckForOutputUpdatesAsync parses the manifest, sets each matching output's latest version and
 * update state, and remembers its package URL in _latestPackageFileLocations. UpdateOutputAsync
 * can only act on plugin IDs recorded there, so a check must have run first. An update downloads
 * the package and installs it without UI, and when the installer reports completion it marks the
 * output as pending restart.
 */
using System;
using SnagitCommonDotNet.Outputs.Installer;
using SnagitCommonDotNet.Outputs.Utilities;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace SnagitCommonDotNet.Outputs.Updater
{
    internal sealed class OutputUpdater : IOutputUpdater
    {
        #region Members

        private readonly IOutputInstaller _outputInstaller;
        private readonly IRegistryConfig _registry;
        private readonly IAppUtilsController _appUtils;
        private readonly IOutputDownloader _downloader;
        private readonly IErrorDialog _errorDialog;

        /// <summary>
        /// Maps a plugin ID to its package URL and is filled only from parsed manifests; a later
        /// check overwrites the URL for the same ID.
        /// </summary>
        private readonly Dictionary<string, string> _latestPackageFileLocations = new Dictionary<string, string>();
        #endregion

        public OutputUpdater(IOutputInstaller outputInstaller, 
            IRegistryConfig registry, 
            IAppUtilsController appUtils, 
            IOutputDownloader downloader, 
            IErrorDialog errorDialog)
        {
            _outputInstaller = outputInstaller;
            _registry = registry;
            _appUtils = appUtils;
            _downloader = downloader;
            _errorDialog = errorDialog;
        }

        public async Task CheckForOutputUpdatesAsync(IEnumerable<IOutputUpdateInfo> outputs)
        {
            var manifest = await _downloader.DownloadOutputManifestXmlAsync();
            UpdateOutputUpdateInfo(manifest, outputs);
        }

        public async Task UpdateOutputAsync(IOutputUpdateInfo output)
        {
            // Returns silently, with no error and no state change, when updates are not allowed.
            if (!CanUpdateOutputs())
                return;

            if (_latestPackageFileLocations.ContainsKey(output.PluginId))
            {
                try
                {
                    output.CurrentUpdateState = UpdateState.InProgress;
                    string url = _latestPackageFileLocations[output.PluginId];
                    var packageFile = await _downloader.DownloadOutputPackageAsync(url);
                    if (!string.IsNullOrEmpty(packageFile))
                    {
                        // Declared before assignment so the handler can unsubscribe itself; it
                        // runs once, then deletes the downloaded package file.
                        EventHandler updateFinishedHandler = null;
                        updateFinishedHandler = (s, a) =>
                        {
                            output.CurrentUpdateState = UpdateState.PendingRestart;

                            _outputInstaller.InstallationComplete -= updateFinishedHandler;
                            if (File.Exists(packageFile))
                                File.Delete(packageFile);
                        };

                        _outputInstaller.InstallationComplete += updateFinishedHandler;
                        _outputInstaller.InstallOutput(packageFile, showUI: false);
                        // Success returns before the error path, and the state stays InProgress
                        // until the installer raises InstallationComplete.
                        return;
                    }
                }
                catch { /* exception is already logged */ }
            }

            // Reached when no URL is known for the plugin, the download gave an empty path, or an
            // exception was caught; the state then goes back to Available.
            ShowUpdateError();
            output.CurrentUpdateState = UpdateState.Available;
        }

        // Kept apart so that the update path also runs where WPF (the message box) is absent.
        private void ShowUpdateError() => _errorDialog.Show(GenericError.PluginUpdateError);

        /// <summary>
        /// Updates are allowed only when neither blocking registry flag is set and no beta is
        /// active.
        /// </summary>
        public bool CanUpdateOutputs()
        {
            bool noUpdateSupport = _registry.GetValue(BoolItem.NoAutoUpdateSupport);
            bool lectoraMode = _registry.GetValue(BoolItem.LectoraMode);
            bool beta = _appUtils.IsBetaActive();
            return !noUpdateSupport && !lectoraMode && !beta;
        }

        //update output info for the record we downloaded
        private void UpdateOutputUpdateInfo(string manifest,
            IEnumerable<IOutputUpdateInfo> outputs)
        {
            OutputManifestParser parser;
            // A failed manifest download arrives as an empty string, which the parser rejects with
            // XmlException, so the outputs are left unchanged.
            try { parser = new OutputManifestParser(manifest); }
            catch (System.Xml.XmlException) { return; }

            foreach (OutputManifestEntry entry in parser.GetManifestEntries())
            {
                var output = outputs.FirstOrDefault(x => x.PluginId == entry.Id);
                if (output != null)
                {
                    output.LatestAvailableVersion = entry.Version;
                    // Available only when the installed version is strictly lower than the
                    // manifest version; equal or higher gives UpToDate.
                    output.CurrentUpdateState = output.CurrentVersion < output.LatestAvailableVersion
                        ? UpdateState.Available
                        : UpdateState.UpToDate;

                    _latestPackageFileLocations[entry.Id] = entry.PackageUrl;
                }
            }
        }
    }
}
