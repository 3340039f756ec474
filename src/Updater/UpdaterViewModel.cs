/*
 * Checks for application updates, either on a menu request with a progress window or automatically
 * in the background, and turns the result into a message, a release notes dialog or a background
 * download. Both entry points go through CheckForUpdatesAsync, which points the updater at a
 * server (or a mock response file) and stores the response in LatestUpdateResponse, then
 * GetUpdateType compares versions to pick a branch. A finished download arrives later through the
 * updater's DownloadCompleted or DownloadError events, subscribed in the constructor, which close
 * the progress window and show the release notes or an error. The release notes dialog binds to
 * this view model, whose button commands install the update or defer it.
 * _userInitiatedUpdateCheck, set by whichever check ran last, decides whether errors reach the
 * user and whether the dialog waits until the host application can show messages.
 */
using SnagitCommonDotNet.Logging;
using SnagitCommonDotNet.Progress;
using SnagitCommonDotNet.Redirect;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.ObsaDexServerEnvironment;
using SnagitCommonDotNet.Trackerbird;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.MessageBoxes;
using SnagitCommonDotNet.Utilities.Wrappers;
using SnagitCommonDotNetRes;
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using TSCUpdater;
using IRedirect = SnagitCommonDotNet.Redirect.IRedirect;
using IDispatcher = SnagitCommonDotNet.Utilities.Wrappers.IDispatcher;

namespace SnagitCommonDotNet.Updater
{
    /// <summary>
    /// The view model itself is handed to the release notes dialog factory, so the release notes
    /// properties and commands further down must be filled in before the dialog is created.
    /// </summary>
    public class UpdaterViewModel : ViewModelBase, IUpdaterViewModel, IDisposable
    {
        #region Private variables

        private readonly ITrackerbirdController _trackerbird;
        private readonly IServerEnvironmentManager _environmentManager;
        private readonly IRegistryConfig _registryConfig;
        private readonly IRedirect _redirect;
        private readonly IMessageBoxFactory _messageBoxFactory;
        private readonly IUpdater _updater;
        private readonly IDirectory _directory;
        private readonly IFileAccessor _file;
        private readonly IDialogService _dialogService;
        private readonly IReleaseNotesDialogFactory _releaseNotesDialogFactory;
        private readonly IDateTime _dateTime;
        private readonly ITask _task;
        private readonly IEnvironment _environment;
        private readonly ICommonMessageLogger _messageLogger;
        /// <summary>
        /// Holds at most one open release notes dialog; non-null only between creation in
        /// ShowReleaseNotesDialog and ReleaseNotesDialogClosed, so a second request activates the
        /// open dialog instead of creating another.
        /// </summary>
        private ReleaseNotesDialog _releaseNotesDialog = null;
        /// <summary>
        /// Created only when an automatic check has to wait before showing release notes; Dispose
        /// cancels it, which ends the wait loop and makes ShowReleaseNotesDialog return without
        /// showing anything.
        /// </summary>
        internal CancellationTokenSource _delayedNotificationCancelToken = null;
        /// <summary>
        /// Milliseconds between polls in WaitForSnagitAsync; a value of zero or less skips the
        /// sleep, so the loop re-checks without pausing.
        /// </summary>
        internal int _sleepDuration = 1000;

        /// <summary>
        /// Created lazily on first use unless something assigned a replacement beforehand through
        /// the internal setter.
        /// </summary>
        internal IUpdaterUtils UpdaterUtils
        {
            get
            {
                if (_updaterUtils == null)
                {
                    _updaterUtils = new UpdaterUtils();
                }
                return _updaterUtils;
            }
            set
            {
                _updaterUtils = value;
            }
        }

        /// <summary>
        /// GetUpdaterServerUri picks one of these three by server environment, with the live
        /// address used for any environment other than Dev and Stage.
        /// </summary>
        internal readonly string _updaterWebServiceDevUrl = "https://updater.dev.example/Update_deploy/updates.asmx";
        internal readonly string _updaterWebServiceStageUrl = "https://updater.stage.example/Update_deploy/updates.asmx";
        internal readonly string _updaterWebServiceLiveUrl = "https://updater.example/Update_deploy/Updates.asmx";
        /// <summary>
        /// Shared by the check phase and the download phase of a menu check, so one window can
        /// switch from the indeterminate check to percentage progress.
        /// </summary>
        internal IProgressBar _progressBar;
        private bool _disposedValue = false;
        /// <summary>
        /// True for menu checks and false for automatic ones; error handlers and the release notes
        /// dialog read it later, possibly from download events, so they see the value of the most
        /// recently started check.
        /// </summary>
        private bool _userInitiatedUpdateCheck;
        private IUpdaterUtils _updaterUtils;
        /// <summary>
        /// Every touch of the progress window and the release notes dialog goes through this, so
        /// those calls run on the dispatcher's thread.
        /// </summary>
        public IDispatcher Dispatcher;
        private string _updaterWindowTitle;
        private string _releaseNotesHeaderText;
        private object _releaseNotesPrimaryButtonLabel;
        private object _releaseNotesSecondaryButtonLabel;
        private string _releaseNotesDescriptionText;
        private UpdateResponse _latestUpdateResponse;
        private Uri _latestReleaseNotes;
        private DownloadResult _latestDownloadResult;

        #endregion Private variables

        #region Constructors

        public UpdaterViewModel(IServerEnvironmentManager environmentManager,
                                IRegistryConfig registryConfig,
                                IRedirect redirect,
                                IMessageBoxFactory messageBoxFactory,
                                IUpdater updater,
                                IDirectory directory,
                                IFileAccessor file,
                                IDialogService dialogService,
                                IReleaseNotesDialogFactory releaseNotesDialogFactory,
                                IDateTime dateTime,
                                ITask task,
                                IEnvironment environment,
                                ITrackerbirdController trackerbird,
                                IProgressBar progressBar,
                                ICommonMessageLogger messageLogger)
        {
            _environmentManager = environmentManager;
            _registryConfig = registryConfig;
            _redirect = redirect;
            _messageBoxFactory = messageBoxFactory;
            _updater = updater;
            _directory = directory;
            _file = file;
            _dialogService = dialogService;
            _releaseNotesDialogFactory = releaseNotesDialogFactory;
            _dateTime = dateTime;
            _task = task;
            _environment = environment;
            _trackerbird = trackerbird;
            _progressBar = progressBar;
            _delayedNotificationCancelToken = null;
            _sleepDuration = 1000;
            _messageLogger = messageLogger;

            // Uses the application's dispatcher when an Application exists; otherwise it falls
            // back to the dispatcher of the thread running this constructor.
            Dispatcher = new DispatcherWrapper(Application.Current?.Dispatcher ?? System.Windows.Threading.Dispatcher.CurrentDispatcher);

            // Event subscribers
            _updater.DownloadCompleted += UpdaterDownloadCompleted;
            _updater.DownloadError += UpdaterDownloadError;

            // The formatted title is reused for the progress window and every message box shown
            // through ShowMessageWithIcon.
            UpdaterWindowTitle = string.Format(Resources.UpdaterWindowTitle, 
                                               "Snagit");
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Runs a user-requested check: the check races a 750 ms delay, and the progress window
        /// opens only if the check is still running when the delay ends, so fast checks never flash
        /// a window. An up-to-date result shows a message, a new major version shows the release
        /// notes, and a minor or maintenance version starts a download whose progress is shown.
        /// </summary>
        public async Task MenuCheckForUpdatesAsync()
        {
            try
            {
                _messageLogger?.LogInfo("TSC Updater: MenuCheckForUpdatesAsync() - Doing a menu check for updates...");
                _userInitiatedUpdateCheck = true;
                // Cancelled by the progress window's cancel button through ProgressBarController
                // and CancelUpdaterProcesses, which also stops a running download.
                var cts = new CancellationTokenSource();
                var progressController = new ProgressBarController(() => CancelUpdaterProcesses(cts));
                // ReportProgress receives each percentage the updater reports while downloading,
                // and each value is forwarded to the progress window.
                var progressIndicator = new Progress<int>(ReportProgress);
                var progressDialogShown = false;
                var checkForUpdatesTask = CheckForUpdatesAsync(cts);
                var checkForUpdatesTimeoutTask = _task.Delay(TimeSpan.FromMilliseconds(750));
                var completedTask = await _task.WhenAny(checkForUpdatesTask, checkForUpdatesTimeoutTask);
                // Awaiting the winner rethrows the check's exception when the check failed before
                // the delay ended, so the catch blocks below see it; awaiting a finished delay
                // does nothing.
                await completedTask;
                if (completedTask == checkForUpdatesTimeoutTask) // Progress-bar is visible, continue until updates check has completed
                {
                    _progressBar.Show(progressController,
                                      UpdaterWindowTitle,
                                      false,
                                      Resources.UpdaterCheckingForUpdatesHeader,
                                      cancelButton: true,
                                      indeterminate: true);
                    progressDialogShown = true;
                    await checkForUpdatesTask; // Wait for the check to complete
                }
                // Reads LatestUpdateResponse, which CheckForUpdatesAsync has set by this point
                // because the check task has been awaited on both paths.
                var updateType = GetUpdateType();
                if (updateType == UpdateType.UpToDate)
                {
                    CloseProgressWindow();
                    _messageBoxFactory.ShowMessageBox(MessageBoxType.UpdaterUpToDate, false);
                }
                else if (updateType == UpdateType.NewMajorVersion)
                {
                    CloseProgressWindow();
                    ShowReleaseNotesDialog();
                    // Recording the major version shown lets AutoCheckForUpdatesAsync skip the
                    // dialog for that same major version later.
                    _registryConfig.SetValue(IntItem.MostRecentMajorNotificationShown, LatestUpdateResponse.NextVersion.Major);
                }
                else if(updateType == UpdateType.NewMinorVersion || updateType == UpdateType.NewMaintVersion)
                {
                    // Can throw DirectoryNotFoundException when the installer folder cannot be
                    // created, which lands in the first catch block.
                    var downloadOptions = GetDownloadOptions();
                    // A false return means no download was started, so no progress window is shown
                    // and the check's window is closed. Completion and failure arrive later through
                    // the DownloadCompleted and DownloadError events, which close the window.
                    if (await _updater.StartDownloadAsync(downloadOptions, LatestUpdateResponse, progressIndicator))
                    {
                        _messageLogger?.LogVerbose("TSC Updater: MenuCheckForUpdatesAsync() - StartDownloadAsync( with progressbar ) is downloading = 'true'.");
                        // Reuses the window opened for the check, switching its header and turning
                        // the indeterminate bar into a percentage bar; otherwise a fresh window
                        // opens directly in percentage mode.
                        if(progressDialogShown)
                        {
                            _progressBar.SetMessageText(Resources.UpdaterDownloadingUpdatesHeader);
                            _progressBar.SetIndeterminate(false);
                        }
                        else
                        {
                            _progressBar.Show(progressController,
                                              UpdaterWindowTitle,
                                              false,
                                              Resources.UpdaterDownloadingUpdatesHeader,
                                              cancelButton: true,
                                              indeterminate: false);
                        }
                    }
                    else
                    {
                        _messageLogger?.LogVerbose("TSC Updater: MenuCheckForUpdatesAsync() - StartDownloadAsync( with progressbar ) returned is downloading = 'false'.");
                        CloseProgressWindow();
                    }
                }
            }
            catch (Exception ex) when (ex is ArgumentException ||  
                                       ex is DirectoryNotFoundException ||
                                       ex is CheckForUpdatesException)
            {
                HandleCheckForUpdatesException(ex);
            }
            catch (OperationCanceledException)
            {
                // Reached when the cancel button cancels the token or the check throws a
                // cancellation; the window is closed here because no event will close it.
                CloseProgressWindow();
                _messageLogger?.LogInfo("TSC Updater: MenuCheckForUpdatesAsync() - Check for updates was canceled.");
            }
        }

        /// <summary>
        /// Runs a background check with no progress window and a 60-second limit. A new major
        /// version shows the release notes only once per major version, and a minor or maintenance
        /// version starts a silent download whose completion event later shows the release notes.
        /// Errors are only tracked and logged, because _userInitiatedUpdateCheck is false.
        /// </summary>
        public async Task AutoCheckForUpdatesAsync()
        {
            try
            {
                _messageLogger?.LogInfo("TSC Updater: AutoCheckForUpdatesAsync() - Doing automatic check for updates...");
                _userInitiatedUpdateCheck = false;
                var cts = new CancellationTokenSource();
                // After 60 seconds the token cancels the check, which surfaces as an
                // OperationCanceledException and is only logged below.
                cts.CancelAfter(TimeSpan.FromSeconds(60));
                await CheckForUpdatesAsync(cts);
                var updateType = GetUpdateType();
                
                // Example: if the registry holds 22 and the server offers major 23, the dialog is
                // shown and 23 is stored; the next automatic check that offers 23 again finds it
                // equal and shows nothing.
                if (updateType == UpdateType.NewMajorVersion &&
                    _registryConfig.GetValue(IntItem.MostRecentMajorNotificationShown) != LatestUpdateResponse.NextVersion.Major)
                {
                    ShowReleaseNotesDialog();
                    _registryConfig.SetValue(IntItem.MostRecentMajorNotificationShown, LatestUpdateResponse.NextVersion.Major);
                }
                else if (updateType == UpdateType.NewMinorVersion || updateType == UpdateType.NewMaintVersion)
                {
                    // Passing false marks the download as not manual, which leaves automatic retry
                    // enabled; no progress reporter is given because no window is shown.
                    var downloadOptions = GetDownloadOptions(false);
                    var result = await _updater.StartDownloadAsync(downloadOptions, LatestUpdateResponse);
                    _messageLogger?.LogVerbose($"TSC Updater: AutoCheckForUpdatesAsync() - StartDownloadAsync( no progressbar ) returned is downloading = '{result}'.");
                }
            }
            catch (Exception ex) when (ex is ArgumentException ||  
                                       ex is DirectoryNotFoundException ||
                                       ex is CheckForUpdatesException)
            {
                HandleCheckForUpdatesException(ex);
            }
            catch (OperationCanceledException)
            {
                _messageLogger?.LogInfo("TSC Updater: AutoCheckForUpdatesAsync() - Check for updates was canceled.");
            }
        }

        /// <summary>
        /// Sets the server address on every call, so a mock response file or an environment change
        /// in the registry takes effect on the next check. The response goes through the
        /// LatestUpdateResponse setter, which also refreshes LatestReleaseNotes.
        /// </summary>
        private async Task CheckForUpdatesAsync(CancellationTokenSource cts)
        {
            SetUpdaterServerUri();
            var currentVersion = SnagitVersionConstants.CurrVersionAsVersion;
            var product = new TSCUpdater.ProductInfo("Snagit", currentVersion);
            LatestUpdateResponse = await _updater.CheckForUpdatesAsync(product, cts.Token);

            if (LatestUpdateResponse != null)
            {
                _messageLogger?.LogVerbose($"TSC Updater: CheckForUpdatesAsync() - Completed with {LatestUpdateResponse}");
            }
        }

        #endregion Public Methods

        #region Internal Methods

        /// <summary>
        /// Result of GetUpdateType, which picks the branches in MenuCheckForUpdatesAsync and
        /// AutoCheckForUpdatesAsync.
        /// </summary>
        internal enum UpdateType
        {
            NewMajorVersion,
            NewMinorVersion,
            NewMaintVersion,
            UpToDate
        }

        /// <summary>
        /// Compares the offered version with the running one field by field, and a higher earlier
        /// field decides regardless of later fields. Example with current 22.1.3: next 23.0.0 gives
        /// NewMajorVersion, 22.2.0 gives NewMinorVersion, 22.1.5 gives NewMaintVersion, and 22.1.3
        /// or 21.9.9 gives UpToDate. The revision is not compared, and a response without a next
        /// version counts as up to date.
        /// </summary>
        internal UpdateType GetUpdateType()
        {
            var currentVersion = SnagitVersionConstants.CurrVersionAsVersion;

            _messageLogger?.LogVerbose($"TSC Updater: GetUpdateType() - Has current version '{currentVersion}' and next version '{LatestUpdateResponse?.NextVersion}'.");

            if (LatestUpdateResponse.NextVersion == null) 
            {
                _messageLogger?.LogVerbose($"TSC Updater: GetUpdateType() - Update type is '{UpdateType.UpToDate}'.");
                return UpdateType.UpToDate; 
            }

            var majorCompareResult = LatestUpdateResponse.NextVersion.Major.CompareTo(currentVersion.Major);
            var minorCompareResult = LatestUpdateResponse.NextVersion.Minor.CompareTo(currentVersion.Minor);
            var buildCompareResult = LatestUpdateResponse.NextVersion.Build.CompareTo(currentVersion.Build);

            UpdateType result;
            if (majorCompareResult > 0) { result = UpdateType.NewMajorVersion; }
            else if (majorCompareResult == 0 && minorCompareResult > 0) { result = UpdateType.NewMinorVersion; }
            else if (majorCompareResult == 0 && minorCompareResult == 0 && buildCompareResult > 0) { result = UpdateType.NewMaintVersion; }
            else { result = UpdateType.UpToDate; }

            _messageLogger?.LogVerbose($"TSC Updater: GetUpdateType() - Update type is '{result}'.");
            
            return result;
        }

        /// <summary>
        /// Builds the download settings with installers placed in a folder under local application
        /// data. A manual check also disables automatic retry, so a failure is reported right away
        /// through DownloadError.
        /// </summary>
        private DownloadOptions GetDownloadOptions(bool manualCheckForUpdates = true)
        {
            var localAppData = _environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            var installerDir = Path.Combine(localAppData, "ExampleVendor", "Updater", "Installers");
            if (!_directory.CreateDirectoryIfItDoesntExist(installerDir))
            {
                // The local application data part of the path is replaced with a placeholder, so
                // the user's profile path does not appear in the log or the exception text.
                var directoryInformationError = $"The directory '{installerDir.Replace(localAppData, "%localappdata%")}' was not found or cannot be created.";
                _messageLogger?.LogError($"TSC Updater: GetDownloadOptions() - {directoryInformationError}");
                throw new DirectoryNotFoundException(directoryInformationError);
            }
            var options = new DownloadOptions(installerDir, manualCheckForUpdates, true)
            {
                DisableAutomaticRetry = manualCheckForUpdates
            };

            var registryProxyList = _registryConfig.GetValue(StringItem.UpdateProxyList); // Get the fallback proxy list
            // A missing or empty registry value leaves the options' own proxy list untouched.
            if (!string.IsNullOrEmpty(registryProxyList))
            {
                options.ProxyList = registryProxyList;
            }

            _messageLogger?.LogVerbose($"TSC Updater: GetDownloadOptions() - {options}");

            return options;
        }

        /// <summary>
        /// A registry value naming an existing file redirects the updater to that file as a file
        /// URI. A missing, empty or nonexistent path falls back to the web service chosen by server
        /// environment.
        /// </summary>
        private void SetUpdaterServerUri()
        {
            string exportedTestResponseFile = _registryConfig.GetValue(StringItem.MockUpdateResponseFileLocation); // Get export response file location from registry
            if (!string.IsNullOrEmpty(exportedTestResponseFile) && _file.Exists(exportedTestResponseFile)) // If response file is available to use, set the server uri as the file URI.
            {
                _updater.ServerUri = new Uri(exportedTestResponseFile);
                _messageLogger?.LogVerbose($"TSC Updater: SetUpdaterServerUri() - Mock Server Uri is '{_updater?.ServerUri}'.");
            }
            else
            {
                _updater.ServerUri = new Uri(GetUpdaterServerUri());
                _messageLogger?.LogVerbose($"TSC Updater: SetUpdaterServerUri() - Server Uri is '{_updater?.ServerUri}'.");
            }
        }

        /// <summary>
        /// Maps the configured server environment to one of the three service addresses.
        /// </summary>
        private string GetUpdaterServerUri()
        {
            string result;
            ServerEnvironment updaterUpdateEnvironment = _environmentManager.GetServerEnvironment();
            switch (updaterUpdateEnvironment)
            {
                case ServerEnvironment.Dev:
                    result = _updaterWebServiceDevUrl;
                    break;
                case ServerEnvironment.Stage:
                    result = _updaterWebServiceStageUrl;
                    break;
                default:
                    result = _updaterWebServiceLiveUrl;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Formats as uppercase hex with a 0x prefix; for example 255 becomes "0xFF" and -1 becomes
        /// "0xFFFFFFFF" because negative values print in two's complement.
        /// </summary>
        private string IntToHexString(int value)
        {
            return "0x" + value.ToString("X");
        }

        /// <summary>
        /// Prefers the inner exception's HResult and message when there is one, since that usually
        /// carries the underlying cause. The failure is always tracked and logged, but only a
        /// manual check closes the progress window and shows an error box with the hex code.
        /// </summary>
        private void HandleCheckForUpdatesException(Exception checkException)
        {
            var errorHexCode = IntToHexString(checkException.InnerException?.HResult ?? checkException.HResult);
            var errorMessage = errorHexCode + Environment.NewLine + (checkException.InnerException?.Message ?? checkException.Message);

            _trackerbird.TrackEventUnderGroupText(TrackerGroup.Updater, TrackerEvent.CheckForUpdatesFail, errorMessage);
            _messageLogger?.LogError($"TSC Updater: HandleCheckForUpdatesException() - {errorMessage}");
            if (_userInitiatedUpdateCheck)
            {
                var errorCodeText = $"{Environment.NewLine}{Resources.Error} {errorHexCode}";
                var errorMessageText = string.Format(Resources.UpdaterCheckForUpdatesGenericError, errorCodeText);
                CloseProgressWindow();
                ShowMessageWithIcon(errorMessageText, CustomMessageBoxIconType.Error);
            }
        }

        /// <summary>
        /// Handles a failed download. The reported code is ApiErrorCode unless that is zero, in
        /// which case the numeric value of DownloadErrorCode is used. The message text is still
        /// chosen from DownloadErrorCode even when the hex code came from ApiErrorCode, and only
        /// manual checks show it.
        /// </summary>
        private void UpdaterDownloadError(object sender, DownloadErrorArgs args)
        {
            CloseProgressWindow();
            var result = args.Result;
            var errorCode = result.ApiErrorCode == 0 ? (int)result.DownloadErrorCode : result.ApiErrorCode;
            var hexErrorCode = IntToHexString(errorCode);
            _trackerbird.TrackEventUnderGroupText(TrackerGroup.Updater, TrackerEvent.DownloadUpdatesFail, hexErrorCode);
            _messageLogger?.LogError($"TSC Updater: UpdaterDownloadError() - {result}");
            if (_userInitiatedUpdateCheck)
            {
                string errorMessage;
                string errorCodeText = $"{Environment.NewLine}{Resources.Error} {hexErrorCode}";
                switch (result.DownloadErrorCode)
                {
                    // The invalid hash message is used as is, with no error code appended, unlike
                    // the other cases.
                    case DownloadErrorCodes.InvalidHashCode:
                        errorMessage = Resources.UpdaterDownloadInvalidHashcodeErrorMessage;
                        break;
                    case DownloadErrorCodes.ConnectionError:
                        errorMessage = string.Format(Resources.UpdaterDownloadConnectionErrorMessage, errorCodeText);
                        break;
                    case DownloadErrorCodes.LocalFileError:
                        errorMessage = string.Format(Resources.UpdaterDownloadLocalFileErrorMessage, errorCodeText);
                        break;
                    case DownloadErrorCodes.RemoteFileError:
                        errorMessage = string.Format(Resources.UpdaterDownloadRemoteFileErrorMessage, errorCodeText);
                        break;
                    default:
                        errorMessage = string.Format(Resources.UpdaterDownloadGenericErrorMessage, errorCodeText);
                        break;
                }

                ShowMessageWithIcon(errorMessage, CustomMessageBoxIconType.Error);
            }
        }

        /// <summary>
        /// Stores the download result, which the Update Now command later hands to the installer,
        /// then shows the release notes.
        /// </summary>
        private void UpdaterDownloadCompleted(object sender, DownloadCompletedArgs e)
        {
            CloseProgressWindow();
            LatestDownloadResult = e.Result;
            _messageLogger?.LogInfo($"TSC Updater: UpdaterDownloadCompleted() - {LatestDownloadResult}");
            ShowReleaseNotesDialog();
        }

        /// <summary>
        /// Handles a failed install. An inner Win32Exception is treated as the user declining the
        /// elevation prompt and is only logged. Any other failure shows a message box, and a No
        /// answer opens the help page for failed installs.
        /// </summary>
        private void HandleUnableToInstallUpdateException(UnableToInstallUpdateException installException)
        {
            var errorHexCode = IntToHexString(installException.InnerException?.HResult ?? installException.HResult);
            var errorMessage = errorHexCode + Environment.NewLine + (installException.InnerException?.Message ?? installException.Message);

            _trackerbird.TrackEventUnderGroupText(TrackerGroup.Updater, TrackerEvent.InstallUpdatesFail, errorMessage);
            _messageLogger?.LogError($"TSC Updater: HandleUnableToInstallUpdateException() - {errorMessage}");
            if (installException.InnerException is Win32Exception)
            {
                _messageLogger?.LogWarning("TSC Updater: HandleUnableToInstallUpdateException() - Declining UAC prompt after attempting to install update");
            }
            else
            {
                var result = _messageBoxFactory.ShowMessageBox(MessageBoxType.UpdaterUnableToInstall, false);
                if (result.MessageBoxResponse == MessageBoxResponse.No)
                {
                    _redirect.LaunchHelpRedirect(Redirects.HelpUpdateInstallFailed);
                }
            }
        }

        /// <summary>
        /// The properties below feed the release notes dialog and go through SetProperty, so a
        /// bound view can pick up changes.
        /// </summary>
        public string UpdaterWindowTitle 
        { 
            get { return _updaterWindowTitle; }
            set { SetProperty(ref _updaterWindowTitle, value); }
        }
        public string ReleaseNotesHeaderText 
        { 
            get { return _releaseNotesHeaderText; }
            set { SetProperty(ref _releaseNotesHeaderText, value); }
        }
        public Object ReleaseNotesPrimaryButtonLabel 
        { 
            get { return _releaseNotesPrimaryButtonLabel; }
            set { SetProperty(ref _releaseNotesPrimaryButtonLabel, value); }
        }
        public ICommand ReleaseNotesPrimaryButtonCommand { get; set; }
        public Object ReleaseNotesSecondaryButtonLabel
        { 
            get { return _releaseNotesSecondaryButtonLabel; }
            set { SetProperty(ref _releaseNotesSecondaryButtonLabel, value); }
        }
        public ICommand ReleaseNotesSecondaryButtonCommand { get; set; }
        public string ReleaseNotesDescriptionText 
        { 
            get { return _releaseNotesDescriptionText; }
            set { SetProperty(ref _releaseNotesDescriptionText, value); }
        }
        /// <summary>
        /// Setting a response also replaces LatestReleaseNotes with its URL; the Setup methods then
        /// overwrite it with a redirect address when that URL is null, so they must run after this
        /// setter.
        /// </summary>
        public UpdateResponse LatestUpdateResponse 
        { 
            get { return _latestUpdateResponse; }
            set 
            {
                SetProperty(ref _latestUpdateResponse, value);
                LatestReleaseNotes = _latestUpdateResponse.ReleaseNotesURL;
            } 
        }
        public Uri LatestReleaseNotes 
        { 
            get { return _latestReleaseNotes; }
            set { SetProperty(ref _latestReleaseNotes, value); }
        }
        public DownloadResult LatestDownloadResult 
        { 
            get { return _latestDownloadResult; }
            set { SetProperty(ref _latestDownloadResult, value); }
        }

        #endregion Internal Methods

        #region Private Methods

        /// <summary>
        /// Polls on a thread-pool thread until UpdaterUtils reports that messages can be shown,
        /// sleeping _sleepDuration milliseconds between polls. A null or cancelled token ends the
        /// loop early. Both exits complete normally, so the caller checks the token to tell them
        /// apart.
        /// </summary>
        private async Task WaitForSnagitAsync(CancellationTokenSource cts)
        {
            _messageLogger?.LogVerbose("TSC Updater: WaitForSnagitAsync() - Waiting until Snagit can show the release notes...");
            await Task.Run(() => 
            {
                while (!UpdaterUtils.CanShowUpdaterMessages()) 
                {
                    if (cts == null || cts.IsCancellationRequested)
                    {
                        _messageLogger?.LogVerbose("TSC Updater: WaitForSnagitAsync() - Canceled waiting for Snagit.");
                        return;
                    }
                    if (_sleepDuration > 0) 
                    {
                        Thread.Sleep(_sleepDuration); // 1 sec
                    }
                }
            });
            _messageLogger?.LogVerbose("TSC Updater: WaitForSnagitAsync() - Leaving wait loop now.");
        }

        /// <summary>
        /// For automatic checks it first waits until the host application can show messages, and it
        /// gives up if that wait is cancelled. When the capture UI is visible the dialog gets the
        /// main window as its parent. An already open dialog is only activated with its content
        /// unchanged; otherwise the content is set up for a major or a minor update and a new
        /// dialog is created and shown on the dispatcher.
        /// </summary>
        public async void ShowReleaseNotesDialog()
        {
            Window parentWindow = null;

            if (!_userInitiatedUpdateCheck && !UpdaterUtils.CanShowUpdaterMessages())
            {
                _messageLogger?.LogVerbose("TSC Updater: ShowReleaseNotesDialog() - Starting wait on Snagit before showing the release notes...");
                _delayedNotificationCancelToken = new CancellationTokenSource();
                await WaitForSnagitAsync(_delayedNotificationCancelToken);
                // Cancellation here comes from Dispose, so the dialog is not shown after the view
                // model has been disposed.
                if (_delayedNotificationCancelToken.IsCancellationRequested)
                {
                    return;
                }
                // Cancelling after a completed wait has no effect on the finished loop, and a
                // later Dispose calling Cancel again does nothing further.
                _delayedNotificationCancelToken?.Cancel();
            }
            if (UpdaterUtils.IsCaptureUIVisible())
            {
                // The main window is read on the dispatcher thread because WPF windows may only be
                // accessed from the thread that owns them.
                Dispatcher.Invoke(() =>
                {
                    parentWindow = System.Windows.Application.Current?.MainWindow;
                });
            }
            
            if (_releaseNotesDialog != null)
            {
                Dispatcher.Invoke(() =>
                {
                    _dialogService.Activate(_releaseNotesDialog);
                });
            }
            else if(LatestUpdateResponse.NextVersion != null)
            {
                ReleaseNotesHeaderText = string.Format(Resources.UpdaterWindowReleaseNotesHeader, 
                                                       "Snagit");
                // Only the major number is compared here, so minor and maintenance updates both
                // get the minor content with its install button.
                if (LatestUpdateResponse.NextVersion.Major > SnagitVersionConstants.CurrVersionAsVersion.Major)
                {
                    SetupReleaseNotesContentMajor();
                    _messageLogger?.LogVerbose($"TSC Updater: ShowReleaseNotesDialog() - Show release notes for the next major version...");
                }
                else
                {
                    SetupReleaseNotesContentMinor();
                    _messageLogger?.LogVerbose($"TSC Updater: ShowReleaseNotesDialog() - Show release notes for the current major version...");
                }
                // Creation, the closed-event hookup and Show happen together on the dispatcher, so
                // ReleaseNotesDialogClosed is attached before the user can close the dialog.
                Dispatcher.Invoke(() =>
                {
                    _releaseNotesDialog = _releaseNotesDialogFactory.CreateDialog(
                        this,
                        parentWindow
                    );
                    _dialogService.AddClosedEvent(_releaseNotesDialog,
                                                  ReleaseNotesDialogClosed);
                    _dialogService.Show(_releaseNotesDialog);
                });
            }
        }

        /// <summary>
        /// Content for a new major version, which is not installed from here: the primary button
        /// opens the upgrade page, and the secondary button closes the dialog, which runs
        /// ReleaseNotesDialogClosed. When the response has no release notes URL, a redirect address
        /// is used instead.
        /// </summary>
        private void SetupReleaseNotesContentMajor()
        {
            if (LatestUpdateResponse.ReleaseNotesURL == null)
            {
                LatestReleaseNotes = new Uri(_redirect.ResolveRedirectToUrl(Redirects.EvalMajorUpdate));
            }
            ReleaseNotesDescriptionText = string.Format(
                Resources.UpdaterWindowReleaseNotesDescriptionMajor, 
                "Snagit");
            ReleaseNotesSecondaryButtonLabel = Resources.CloseButtonText;
            ReleaseNotesPrimaryButtonLabel = Resources.UpdaterWindowReleaseNotesLearnMoreButton;
            ReleaseNotesPrimaryButtonCommand = new RelayCommand(() =>
            {
                _redirect.LaunchRedirect(Redirects.SnagitUpgrade);
                _messageLogger?.LogInfo("TSC Updater: SetupReleaseNotesContentMajor() - Clicked learn more button.");
            });
            ReleaseNotesSecondaryButtonCommand = new RelayCommand(() =>
            {
                _dialogService.Close(_releaseNotesDialog);
            });
        }

        /// <summary>
        /// Content for a minor or maintenance update: the description names the offered version and
        /// the running marketing version, the primary button installs the downloaded update, and
        /// the secondary button defers it.
        /// </summary>
        private void SetupReleaseNotesContentMinor()
        {
            if (LatestUpdateResponse.ReleaseNotesURL == null)
            {
                LatestReleaseNotes = new Uri(_redirect.ResolveRedirectToUrl(Redirects.UpdateEval));
            }
            ReleaseNotesDescriptionText = string.Format(
                Resources.UpdaterWindowReleaseNotesDescriptionMinor, 
                "Snagit",
                LatestUpdateResponse.NextVersion,
                ProductVersionInfo.MarketingVersionString);
            ReleaseNotesSecondaryButtonLabel = Resources.UpdaterWindowReleaseNotesLaterButton;
            ReleaseNotesPrimaryButtonLabel = Resources.UpdaterWindowReleaseNotesUpdateNowButton;
            // The install uses LatestDownloadResult, which is set only when
            // UpdaterDownloadCompleted has run, the handler that shows this dialog after a
            // download.
            ReleaseNotesPrimaryButtonCommand = new RelayCommand(async () =>
            {
                // When the host application cannot be closed, only an alert is shown and the
                // dialog stays open.
                if (!UpdaterUtils.CanCloseSnagit())
                {
                    _messageLogger?.LogWarning("TSC Updater: SetupReleaseNotesContentMinor() - Cannot close snagit to install new update!");
                    ShowMessageWithIcon(Resources.UpdaterInstallBlockedMessage, CustomMessageBoxIconType.Alert);
                    return;
                }
                
                try
                {
                    _messageLogger?.LogVerbose($"TSC Updater: SetupReleaseNotesContentMinor() - Install options: '{InstallOptions.Interactive}'\n{LatestDownloadResult}");
                    _messageLogger?.LogInfo("TSC Updater: SetupReleaseNotesContentMinor() - Starting to install new update...");
                    // The dialog closes before the install starts; the host application is closed
                    // only after the install call returns without UnableToInstallUpdateException.
                    _dialogService.Close(_releaseNotesDialog);
                    await _updater.InstallUpdateAsync(LatestDownloadResult, InstallOptions.Interactive);
                    UpdaterUtils.CloseSnagit();
                }
                catch (UnableToInstallUpdateException installException)
                {
                    HandleUnableToInstallUpdateException(installException);
                }
            });
            ReleaseNotesSecondaryButtonCommand = new RelayCommand(() =>
            {
                // The reprompt time is seven days after the current time and is stored in the
                // registry as DateTime.ToString text, so its format follows the current culture.
                DateTime defaultRepromptDate = _dateTime.Now.AddDays(7);
                _registryConfig.SetValue(StringItem.NextScheduledUpdateDate, 
                                         defaultRepromptDate.ToString());
                _dialogService.Close(_releaseNotesDialog);
                _messageLogger?.LogInfo($"TSC Updater: SetupReleaseNotesContentMinor() - User selected to install the new update later '{defaultRepromptDate}'.");
            });
        }
        
        /// <summary>
        /// Unhooks itself, clears the dialog's data context so it no longer refers to this view
        /// model, and nulls the field so the next ShowReleaseNotesDialog builds a new dialog.
        /// </summary>
        private void ReleaseNotesDialogClosed(object sender, EventArgs args)
        {
            _messageLogger?.LogInfo($"TSC Updater: ReleaseNotesDialogClosed() - Release notes window closed.");
            _dialogService.RemoveClosedEvent(_releaseNotesDialog,
                                             ReleaseNotesDialogClosed);
            _dialogService.SetDataContext(_releaseNotesDialog, null);
            _releaseNotesDialog = null;
        }
        
        /// <summary>
        /// Dispatcher.Invoke runs the close synchronously on the dispatcher thread, so callers on
        /// other threads, such as download events, can use it; a null progress bar is skipped.
        /// </summary>
        private void CloseProgressWindow()
        {
            Dispatcher.Invoke(() => _progressBar?.CloseProgressWindow());
        }

        /// <summary>
        /// Each value moves the bar, but only multiples of ten are logged; for example 30 is logged
        /// and 31 is not.
        /// </summary>
        private void ReportProgress(int value)
        {
            if (value % 10 == 0)
            {
                _messageLogger?.LogInfo($"TSC Updater: ReportProgress() - Percent downloaded %'{value}'.");
            }
            _progressBar?.UpdateProgressPercent(value, true, false);
        }

        /// <summary>
        /// Bound by MenuCheckForUpdatesAsync to its own token source; cancels the check and also
        /// asks the updater to stop any download in progress.
        /// </summary>
        private void CancelUpdaterProcesses(CancellationTokenSource checkForUpdatesCancellationToken)
        {
            checkForUpdatesCancellationToken.Cancel();
            _updater?.CancelDownloadingUpdate();
            _messageLogger?.LogInfo($"TSC Updater: CancelUpdaterProcesses() - Check for update was canceled!");
        }

        /// <summary>
        /// Shows an OK-only box titled with UpdaterWindowTitle.
        /// </summary>
        private void ShowMessageWithIcon(string message, CustomMessageBoxIconType messageType)
        {
            _messageBoxFactory.ShowOkMessageBox(message, UpdaterWindowTitle, messageType);
        }

        #endregion Private Methods

        #region IDispose

        /// <summary>
        /// The _disposedValue flag makes repeat calls do nothing. Disposing unhooks the download
        /// events, disposes an open release notes dialog and cancels a pending release notes wait;
        /// the non-disposing path only sets the flag.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                if (disposing)
                {
                    _updater.DownloadCompleted -= UpdaterDownloadCompleted;
                    _updater.DownloadError -= UpdaterDownloadError;
                    _releaseNotesDialog?.Dispose();
                    _delayedNotificationCancelToken?.Cancel();
                }

                _disposedValue = true;
            }
        }

        //Calls Dispose with disposing = true
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// This class handles what to do when the user cancels during update checks
        /// and downloading updates.
        /// </summary>
        private class ProgressBarController : IProgressBarController
        {
            /// <summary>
            /// The action to run when the user cancels; MenuCheckForUpdatesAsync supplies one that
            /// calls CancelUpdaterProcesses with that check's token source.
            /// </summary>
            private readonly Action _canceler;

            public ProgressBarController(Action canceler)
            {
                _canceler = canceler;
            }

            /// <summary>
            /// Called through IProgressBarController when the window's cancel button is used; it
            /// simply runs the stored action.
            /// </summary>
            public void ProgressCanceled()
            {
                _canceler();
            }
        }

        #endregion IDispose
    }
}
