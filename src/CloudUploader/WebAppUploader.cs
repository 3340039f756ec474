/*
 * Uploads a local file to cloud storage using an existing OAuth token pair, then attaches optional
 * metadata and publishes the file to the captures library. It reports through optional callbacks
 * and a progress view model. The constructor sets the UI culture, picks a server factory and
 * builds the shared token provider and clients. UploadToWebApp records the web-app settings and
 * calls UploadToCloud, which opens the source, shows the window and starts the async upload.
 * Completion, or a faulted task, is posted to the captured dispatcher and runs
 * FileUploadCompleted, which closes the stream, applies metadata and publishes. Set the callbacks
 * before uploading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Threading;
using ObsaDex.CloudServices.Api;
using ObsaDex.CloudServices.Api.Apis;
using ObsaDex.CloudServices.Api.Apis.Upload;
using System.Windows;
using System.Threading.Tasks;
using System.Threading;
using System.IO;
using System.Diagnostics;
using RestSharp;
using ObsaDex.CloudServices.Api.OAuth;
using ObsaDex.CloudServices.Api.Apis.Library;
using ObsaDex.CloudServices.Api.Apis.Library.Model;
using Newtonsoft.Json;
using System.Net;
using Newtonsoft.Json.Serialization;
using System.Globalization;
using ObsaDex.CloudServices.Api.Clients.Upload;

namespace SnagitCommonDotNet.CloudUploader
{
    public class WebAppUploader : IWebAppUploader
    {
        /// <summary>
        /// Each callback is optional; every call site checks for null, so an unset callback is
        /// simply skipped.
        /// </summary>
        private IUploadCompletedCallback _uploadCompletedCallback;
        private IUploadCancelledCallback _uploadCancelledCallback;
        private IUploadProgressChangedCallback _uploadProgressChangedCallback;
        private IUploadWindowClosingCallback _uploadWindowClosingCallback;
        private readonly IOauth2AccessTokenProvider _accessTokenProvider;
        private IWebAppConfig _webAppConfig;
        private readonly IUploadConfig _uploadConfig;
        private readonly StorageClient _storageClient;
        private readonly ICapturesApi _capturesApi;
        private readonly IFileMetadataApi _metadataApi;
        /// <summary>
        /// Created anew by each UploadToCloud call, and used for progress and error messages even
        /// when ShowUploadProgress is false and no window exists.
        /// </summary>
        ProgressBar.Vm.ProgressWindowVm _progressWindowVm;
        /// <summary>
        /// Captured in the constructor; completion handling is posted here, so the window and view
        /// model are updated on the thread that built this uploader.
        /// </summary>
        private readonly Dispatcher _uiDispatcher;
        /// <summary>
        /// Replaced at each upload start; CancelProgressWindow touches it only when _isUploading is
        /// true, which is set just before the source is created.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        private ProgressBar.ProgressWindow _progressWindow;
        private ObsaDexFile _uploadedFileInfo;
        /// <summary>
        /// The running upload; FileUploadCompleted calls GetResult on it to surface either its
        /// exception or its result.
        /// </summary>
        private Task<ObsaDexFile> _tscFileTask;
        /// <summary>
        /// Kept open from UploadToCloud until completion or cancel. Both end paths close it before
        /// any auto-delete, because File.OpenRead shares read access only and the delete needs the
        /// handle released.
        /// </summary>
        private FileStream _fileStream;
        /// <summary>
        /// True when the web app config had a non-blank SceneId; it selects the progress window
        /// mode, the publish job type and the completion message.
        /// </summary>
        private bool _initiatedUploadForWebApp;
        /// <summary>
        /// Set just before the upload starts and cleared only after a successful result; it gates
        /// cancellation in CancelProgressWindow.
        /// </summary>
        private bool _isUploading;

        private class WebAssemblyMediaAddedRequest
        {
            public List<PublishRequest> PublishRequests { get; set; }
        }

        /// <summary>
        /// Valid only after FileUploadCompleted has stored the uploaded file; until then
        /// _uploadedFileInfo is null and these getters throw.
        /// </summary>
        public string GetUploadedContentUrl { get { return _uploadedFileInfo.ContentUrl; } }
        public string GetUploadedContentId { get { return _uploadedFileInfo.Id; } }

        /// <summary>
        /// Each setter only stores the reference, replacing any earlier one; passing null stops
        /// that notification, since every use checks for null.
        /// </summary>
        public void SetUploadCompletedCallback(IUploadCompletedCallback callback)
        {
            _uploadCompletedCallback = callback;
        }

        public void SetUploadCancelledCallback(IUploadCancelledCallback callback)
        {
            _uploadCancelledCallback = callback;
        }

        public void SetUploadProgressChangedCallback(IUploadProgressChangedCallback callback)
        {
            _uploadProgressChangedCallback = callback;
        }

        public void SetProgressWindowClosedCallback(IUploadWindowClosingCallback callback)
        {
            _uploadWindowClosingCallback = callback;
        }

        /// <summary>
        /// Everything built here is readonly afterwards and shared by every upload made through
        /// this instance.
        /// </summary>
        public WebAppUploader(IUploadConfig uploadConfig, IToken token)
        {
            _isUploading = false;
            _initiatedUploadForWebApp = false;
            _uploadConfig = uploadConfig;
            // Dispatcher.CurrentDispatcher returns, or creates, the dispatcher of the constructing
            // thread, so construct this on the UI thread that will own the progress window.
            _uiDispatcher = Dispatcher.CurrentDispatcher;

            // Set Language
            switch (_uploadConfig.TargetLanguage)
            {
                // Only the constructing thread's UI culture changes, which decides the language of
                // the resource messages shown later. Any unlisted language falls back to en-US, as
                // English does.
                case LanguageType.English:
                    Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo("en-US");
                    break;
                case LanguageType.German:
                    Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo("de-DE");
                    break;
                case LanguageType.Japanese:
                    Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo("ja-JP");
                    break;
                default:
                    Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo("en-US");
                    break;
            }

            // Set Server Environment
            IServerFactory svrFactory;
            // Any ServerType other than Development or Stage, including Live, gets the live
            // factory.
            switch (_uploadConfig.TargetServer)
            {
                case ServerType.Development:
                    svrFactory = new DevelopmentServerFactory();
                    break;
                case ServerType.Stage:
                    svrFactory = new StageServerFactory();
                    break;
                case ServerType.Live:
                    svrFactory = new LiveServerFactory();
                    break;
                default:
                    svrFactory = new LiveServerFactory();
                    break;
            }

            // The factory's credentials, scope and STS URL feed the token request config. The
            // caller's token is converted to the library's type and seeds the provider that every
            // client below shares.
            IServerConfig serverConfig = svrFactory.MakeServerConfiguration();
            // new Uri throws if the redirect string is not an absolute URI, and that exception
            // leaves the constructor.
            var redirectUri = new Uri(serverConfig.RedirectUrl);
            var accessTokenRequestConfig = new AccessTokenRequestConfig(serverConfig.ClientId, serverConfig.ClientSecret, serverConfig.StsBaseUrl, redirectUri, new string[] { serverConfig.Scope });
            _accessTokenProvider = new ExistingTokenPairAccessTokenProvider(accessTokenRequestConfig, token.ToObsaDexAccessToken());

            // Add StorageClient
            _storageClient = new StorageClient(_accessTokenProvider, serverConfig.StorageBaseUrl);
            // Progress is handled on whichever thread the storage client raises it, not through
            // the dispatcher.
            _storageClient.UploadProgressChanged += UploadProgressChanged;
            // BeginInvoke returns at once, so FileUploadCompleted runs later, on the dispatcher
            // thread, after the event handler has returned.
            _storageClient.UploadCompleted += (s, e) => _uiDispatcher.BeginInvoke(new Action(FileUploadCompleted));

            // Add CaptureApi
            ApiConfig config = new ApiConfig( serverConfig.ApiBaseUrl );

            // Publishing goes through the API base URL, while metadata uses its own base URL
            // below.
            _capturesApi = new CapturesApi(_accessTokenProvider, config );

            // Add MetatdataApi
            _metadataApi = new FileMetadataApi(_accessTokenProvider, new Uri(serverConfig.MetadataBaseUrl));
        }

        /// <summary>
        /// Web-app mode follows from SceneId alone: with a ProjectId and a SceneId of "   ", the
        /// file still uploads as a plain library item. The config is kept anyway, for naming and
        /// metadata.
        /// </summary>
        public void UploadToWebApp(IWebAppConfig appInfo)
        {
            _initiatedUploadForWebApp = !string.IsNullOrWhiteSpace(appInfo.SceneId);
            _webAppConfig = appInfo;
            UploadToCloud();
        }
        /// <summary>
        /// Called directly, without UploadToWebApp, there is no web app config: the file is uploaded
        /// and published to the library without metadata.
        /// </summary>
        public void UploadToCloud()
        {
            // Created before the try so HandleException always has a view model to show errors on,
            // even when the file fails to open.
            _progressWindowVm = new ProgressBar.Vm.ProgressWindowVm(_initiatedUploadForWebApp);

            try
            {
                // Make sure we open the file and keep a handle to it for the duration
                // of the upload.  This is done here to catch any errors that might
                // occur when the file cannot be opened for reading (file deleted, etc).
                _fileStream = File.OpenRead(_uploadConfig.SourceFile);

                // With ShowUploadProgress false, no window is created and the view model's close
                // and cancel events are never subscribed, so CloseProgressWindow and
                // CancelProgressWindow are not reached through it.
                if (_uploadConfig.ShowUploadProgress)
                {
                    _progressWindow = new ProgressBar.ProgressWindow(_progressWindowVm);
                    _progressWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;

                    // Closing notifies the window-closing callback and then closes the window;
                    // cancelling cancels the transfer, releases the source and reports
                    // cancellation.
                    _progressWindowVm.OnClosingWindow += (s, e) => CloseProgressWindow();
                    _progressWindowVm.OnCancel += (s, e) => CancelProgressWindow();
                    _progressWindowVm.ShowUploadingNow("");

                    _progressWindow.Show();
                }

                // Remove any illegal characters from the target filename
                var filename = RemoveInvalidCharsFromFilename(_uploadConfig.TargetFilename);

                //If the targetFilename was only an extension then create a filename for it based off the project
                //id and scene id
                string name = Path.GetFileNameWithoutExtension(filename);
                // Example: a TargetFilename of ".png" becomes "<ProjectId>_<SceneId>.png"; without a
                // web app config it stays as given.
                if (name != null && name.Length < 1 && _webAppConfig != null)
                {
                    string extension = Path.GetExtension(filename);
                    filename = _webAppConfig.ProjectId + "_" + _webAppConfig.SceneId + extension;
                }

                _isUploading = true;
                // A fresh token source per upload; its token is the only link CancelProgressWindow
                // has to the running transfer.
                _cancellationTokenSource = new CancellationTokenSource();
                // Uploads the open stream under the sanitized or generated name. Success is
                // handled through the storage client's UploadCompleted event, not through this
                // task.
                _tscFileTask = _storageClient.UploadAsync(_fileStream, filename, _cancellationTokenSource.Token);
                _tscFileTask.ContinueWith( antecedentTask =>
                {
                    // Only a faulted task is routed here; a cancelled task is not faulted, so this
                    // continuation does nothing for it.
                    if( antecedentTask.IsFaulted )
                    {
                        _uiDispatcher.BeginInvoke( new Action( FileUploadCompleted ) );
                    }
                } );
            }
            catch (Exception exception)
            {
                // A missing source file arrives here as FileNotFoundException, and its message
                // names the configured source path.
                HandleException(exception);
            }
        }

        // This method is for testing purposes.  It will create an HTML page in the
        // %TEMP% folder and attempt to display it in the default browser.  The
        // page contains Captures that exist in the user's Shared Library which
        // have been uploaded and published.
        private void DebugViewOfSharedLibrary()
        {
            try
            {
                var sb = new StringBuilder();
                sb.Append("<html><body>");

                // Blocks on one list call and then on one detail call per publish, in sequence, to
                // collect each capture's URL.
                var urls = _capturesApi.ListCapturesAsync().Result.Publishes
                    .Select(p => _capturesApi.GetCaptureDetailAsync(p.PublishId).Result.Url.ToString()).ToList();

                sb.Append(string.Format("Number of Captures: {0} <br /><br /><hr>", urls.Count));

                foreach (var url in urls)
                {
                    // Only URLs ending in .mp4 are rendered as video; every other URL is shown as
                    // an image.
                    if (url.EndsWith(".mp4"))
                        sb.Append(string.Format("<h2>Video</h2> {0}<br /><br /><video src=\"{0}\" controls=\"controls\"></video><br />", url));
                    else
                        sb.Append(string.Format("<h2>Image</h2> {0}<br /><br /><img src=\"{0}\" /><br />", url));
                }

                sb.Append("</body></html>");

                // The page goes to a new GUID-named .html file in the temp folder, so each run
                // writes a separate file.
                string tempHtmlFile = string.Format("{0}{1}{2}", Path.GetTempPath(), Guid.NewGuid(), ".html");

                using (FileStream fs = File.Create(tempHtmlFile))
                {
                    // GetBytes writes no byte-order mark whatever the constructor flag, so the
                    // file holds plain UTF-8 bytes.
                    Byte[] fileContents = new UTF8Encoding(true).GetBytes(sb.ToString());
                    fs.Write(fileContents, 0, fileContents.Length);
                }

                Process.Start(tempHtmlFile);

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.InnerException.ToString());
            }
        }


        // Remove any illegal characters from the target filename
        private static string RemoveInvalidCharsFromFilename(string originalName)
        {
            StringBuilder filename = new StringBuilder();
            Char[] invalidChars = Path.GetInvalidFileNameChars();
            // Keeps every character not in Path.GetInvalidFileNameChars, in order. For example,
            // "a:b?.png" becomes "ab.png", and a name made only of invalid characters becomes
            // empty.
            foreach (Char currChar in originalName)
            {
                if (invalidChars.Contains(currChar))
                {
                    // Remove invalid characters from the filename
                }
                else
                {
                    filename.Append(currChar);
                }
            }
            return filename.ToString();
        }

        private void CloseProgressWindow()
        {
            // The closing callback runs before the window closes, so the listener is told while
            // the window still exists.
            if (_uploadWindowClosingCallback != null)
            {
                _uploadWindowClosingCallback.OnWindowClosing();
            }
            _progressWindow.Close();
        }

        private void CancelProgressWindow()
        {
            // Cancels only a running upload, and only once; a second cancel click, or a cancel
            // after success, skips this step.
            if (_isUploading && !_cancellationTokenSource.IsCancellationRequested)
            {
                _cancellationTokenSource.Cancel();
            }

            if (_fileStream != null)
            {
                // Closing releases the source handle so the optional delete can succeed; with
                // AutoDeleteSourceFile set, the source is deleted on cancel too.
                _fileStream.Close();

                if( _uploadConfig.AutoDeleteSourceFile )
                {
                    File.Delete( _uploadConfig.SourceFile );
                }
            }

            if (_uploadCancelledCallback != null)
            {
                _uploadCancelledCallback.OnUploadCancel();
            }

            _progressWindow.Close();
        }

        private void UploadProgressChanged(object sender, UploadProgressEventArgs eventArgs)
        {
            // The division is done in double so partial progress is not truncated to zero. For
            // example, 512 of 2048 bytes gives 0.25 * 100, which is 25; the cast drops any
            // fraction, so 1023 of 2048 gives 49.
            var percentageUploaded = (int)((double)eventArgs.BytesSent / eventArgs.TotalBytes * 100);
            _progressWindowVm.CurrentValue = percentageUploaded;

            if( _uploadProgressChangedCallback != null )
            {
                // The callback gets the configured TargetFilename as given, not the sanitized or
                // generated name that was uploaded.
                _uploadProgressChangedCallback.OnUploadProgress(_uploadConfig.TargetFilename, percentageUploaded);
            }
        }

        private void FileUploadCompleted()
        {
            // Close the original file stream (Local file to be uploaded) and delete if configured to do so
            try
            {
                // Runs for success and failure alike, before the result is checked, so the source
                // is always released first and can then be deleted.
                if (_fileStream != null)
                {
                    _fileStream.Close();
                    if (_uploadConfig.AutoDeleteSourceFile)
                    {
                        File.Delete(_uploadConfig.SourceFile);
                    }
                }

                // GetResult rethrows a faulted or cancelled task's own exception, which sends
                // that case to HandleException and skips the rest.
                _tscFileTask.GetAwaiter().GetResult();
                _isUploading = false;
            }
            catch (Exception exception)
            {
                HandleException(exception);
                return;
            }

            // Only reached when GetResult did not throw, so the task finished and Result is the
            // uploaded file.
            if (_tscFileTask.IsCompleted)
            {
                // The stored file supplies the id used for metadata and publishing, and the values
                // of the public getters. A null web app config makes the ?. condition below false,
                // as does an empty dictionary, so no metadata call is made in either case.
                _uploadedFileInfo = _tscFileTask.Result;

                // Add the metadata to the uploaded file
                if (_webAppConfig?.Metadata.Count > 0)
                {
                    // One entry per key-value pair, in the dictionary's enumeration order.
                    MetadataEntry[] metadata = new MetadataEntry[_webAppConfig.Metadata.Count];

                    int index = 0;
                    foreach( var keyvalue in _webAppConfig.Metadata )
                    {
                        MetadataEntry entry = new MetadataEntry();
                        entry.Name = keyvalue.Key;
                        entry.Value = keyvalue.Value;

                        metadata[index++] = entry;
                    }

                    // Metadata is attached before publishing, so the item is published with its
                    // metadata. Its errors are shown as publishing's are.
                    try
                    {
                        // Waits synchronously on the dispatcher thread; a metadata failure is
                        // shown, and publishing still follows.
                        _metadataApi.SetAsync(_uploadedFileInfo.Id, metadata).GetAwaiter().GetResult();
                    }
                    catch (Exception e)
                    {
                        HandleException(e);
                    }
                }

                // AddMediaToSharedLibrary catches its own exceptions, so the completed callback
                // and the message below run even if publishing failed.
                AddMediaToSharedLibrary();

                _uploadCompletedCallback?.OnUploadComplete();

                // Web-app uploads tell the user to return to the browser; other uploads report
                // completion in the shared library.
                string message = _initiatedUploadForWebApp ? SnagitCommonDotNetRes.Resources.UploadReturnToBrowserMessage : SnagitCommonDotNetRes.Resources.UploadToSharedLibraryCompleteMessage;
                _progressWindowVm.ShowUploadCompleted(message);
                return;
            }
            else if( _tscFileTask.Exception != null )
            {
                HandleException( _tscFileTask.Exception );
            }
            else if( _tscFileTask.IsFaulted )
            {
                HandleException( new UploadFailedException( SnagitCommonDotNetRes.Resources.UploadFileTaskFault ) );
            }
            
            if( _uploadCancelledCallback != null )
            {
                _uploadCancelledCallback.OnUploadCancel();
            }
            // A window exists only if ShowUploadProgress was true; otherwise the field stays null.
            if( _progressWindow != null )
            {
                _progressWindow.Close();
            }
        }

        private void HandleException(Exception exception)
        {
            // Every error is shown through the view model, whether or not a window is visible; a
            // missing file is reported with the configured source path.
            if (exception is FileNotFoundException)
            {
                var msg = string.Format(SnagitCommonDotNetRes.Resources.UploadFileNotFound, _uploadConfig.SourceFile);
                _progressWindowVm.ShowErrorMessage(msg);
            }
            else if (exception is TimeoutException)
            {
                _progressWindowVm.ShowErrorMessage(SnagitCommonDotNetRes.Resources.UploadTimedOut);
            }
            else
            {
                // Only one level of inner exception is added. For example, "Upload failed" with an
                // inner "Host not found" becomes "Upload failed <Host not found>" before it is
                // formatted with the source path.
                string fullMessage = exception.Message;

                if (exception.InnerException != null)
                {
                    fullMessage += " <" + exception.InnerException.Message + ">";
                }

                var msg = string.Format(SnagitCommonDotNetRes.Resources.UploadException, _uploadConfig.SourceFile, fullMessage);
                _progressWindowVm.ShowErrorMessage(msg);
            }
        }

        private void AddMediaToSharedLibrary()
        {
            try
            {
                CaptureJobRequest job_request;

                // Web-app uploads publish with the "web-assembly" job type and a string built from
                // the ids; for ProjectId "p1" and SceneId "s2" it is "{ ProjectId: 'p1', SceneId:
                // 's2' }". Plain uploads pass null for both.
                if (_initiatedUploadForWebApp)
                {
                    job_request = new CaptureJobRequest(
                        _uploadedFileInfo.Id,
                        "web-assembly",
                        "{ ProjectId: '" + _webAppConfig.ProjectId + "', SceneId: '" + _webAppConfig.SceneId + "' }"
                    );
                }
                else
                {
                    job_request = new CaptureJobRequest(
                        _uploadedFileInfo.Id,
                        null,
                        null
                    );
                }

                var request = new CapturePublishRequest(new List<CaptureJobRequest>() { job_request });

                // Blocks until publishing returns; any failure is shown through HandleException
                // instead of propagating to FileUploadCompleted.
                _capturesApi.PublishCapturesAsync(request).GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        private void RestCallback(IRestResponse response)
        {
            // 202 Accepted and 200 OK both count as success. Otherwise the first available of the
            // status description, the response's error exception and a generic message is
            // reported.
            if (response.StatusCode == HttpStatusCode.Accepted || response.StatusCode == HttpStatusCode.OK)
            {
                _uploadCompletedCallback?.OnUploadComplete();
            }
            else if (response.StatusDescription.Length > 0)
            {
                HandleException(new Exception(response.StatusDescription));
            }
            else if (response.ErrorException != null)
            {
                HandleException(response.ErrorException);
            }
            else
            {
                HandleException(new Exception(SnagitCommonDotNetRes.Resources.UploadUknownFailure));
            }
        }
    }
}
