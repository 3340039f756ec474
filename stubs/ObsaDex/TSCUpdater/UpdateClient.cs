// Stand-in for the maker's update client (namespace TSCUpdater, not served by any registry): a
// small working client that asks the update server it is given over HTTP (or reads a response
// file when ServerUri is a file URI), downloads the installer the answer names and starts it.
// The environment variable OBSADEX_UPDATER_SERVER (e.g. "http://127.0.0.1:5080/") replaces the
// scheme, host and port of an HTTP server address, so runs talk to a server on this machine.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace TSCUpdater
{
    public interface IUpdater
    {
        event EventHandler<DownloadCompletedArgs> DownloadCompleted;
        event EventHandler<DownloadErrorArgs> DownloadError;
        Uri ServerUri { get; set; }
        Task<UpdateResponse> CheckForUpdatesAsync(ProductInfo product, CancellationToken token);
        /// <summary>True when a download was started; its end is reported by the events.</summary>
        Task<bool> StartDownloadAsync(DownloadOptions options, UpdateResponse response, IProgress<int> progress = null);
        void CancelDownloadingUpdate();
        Task InstallUpdateAsync(DownloadResult result, InstallOptions options);
    }

    public class UpdateClient : IUpdater
    {
        public const string ServerOverrideVariable = "OBSADEX_UPDATER_SERVER";

        private CancellationTokenSource _download;

        public event EventHandler<DownloadCompletedArgs> DownloadCompleted;
        public event EventHandler<DownloadErrorArgs> DownloadError;

        public Uri ServerUri { get; set; }

        public async Task<UpdateResponse> CheckForUpdatesAsync(ProductInfo product, CancellationToken token)
        {
            string answer;
            try
            {
                if (ServerUri.IsFile)
                {
                    answer = File.ReadAllText(ServerUri.LocalPath);
                }
                else
                {
                    var uri = new UriBuilder(EffectiveUri(ServerUri))
                    {
                        Query = $"product={Uri.EscapeDataString(product.Name)}&version={product.Version}"
                    }.Uri;
                    using (var client = new WebClient())
                    using (token.Register(client.CancelAsync))
                    {
                        answer = await client.DownloadStringTaskAsync(uri);
                    }
                }
                return ParseResponse(answer);
            }
            catch (WebException e) when (e.Status == WebExceptionStatus.RequestCanceled)
            {
                throw new OperationCanceledException(token);
            }
            catch (Exception e) when (e is WebException || e is IOException || e is UnauthorizedAccessException ||
                                      e is System.Xml.XmlException || e is FormatException || e is ArgumentException)
            {
                throw new CheckForUpdatesException($"The update check at '{ServerUri}' failed.", e);
            }
        }

        internal static Uri EffectiveUri(Uri serverUri)
        {
            var local = Environment.GetEnvironmentVariable(ServerOverrideVariable);
            if (string.IsNullOrEmpty(local) || serverUri.IsFile)
            {
                return serverUri;
            }
            var target = new Uri(local);
            return new UriBuilder(serverUri) { Scheme = target.Scheme, Host = target.Host, Port = target.Port }.Uri;
        }

        internal static UpdateResponse ParseResponse(string xml)
        {
            var root = XElement.Parse(xml);
            string Value(string name) => root.Element(name)?.Value.Trim();
            Uri UriOf(string name) => string.IsNullOrEmpty(Value(name)) ? null : new Uri(Value(name));
            var next = Value("NextVersion");
            return new UpdateResponse
            {
                NextVersion = string.IsNullOrEmpty(next) ? null : new Version(next),
                ReleaseNotesURL = UriOf("ReleaseNotesURL"),
                DownloadURL = UriOf("DownloadURL"),
                Hash = Value("Hash")
            };
        }

        public Task<bool> StartDownloadAsync(DownloadOptions options, UpdateResponse response, IProgress<int> progress = null)
        {
            if (response?.NextVersion == null || response.DownloadURL == null || _download != null)
            {
                return Task.FromResult(false);
            }
            var cts = _download = new CancellationTokenSource();
            Task.Run(async () =>
            {
                var result = await DownloadAsync(options, response, progress, cts.Token);
                _download = null;
                if (cts.IsCancellationRequested)
                {
                    return;
                }
                if (result.DownloadErrorCode == DownloadErrorCodes.None)
                {
                    DownloadCompleted?.Invoke(this, new DownloadCompletedArgs(result));
                }
                else
                {
                    DownloadError?.Invoke(this, new DownloadErrorArgs(result));
                }
            });
            return Task.FromResult(true);
        }

        private async Task<DownloadResult> DownloadAsync(DownloadOptions options, UpdateResponse response,
            IProgress<int> progress, CancellationToken token)
        {
            var result = new DownloadResult
            {
                Version = response.NextVersion,
                FilePath = Path.Combine(options.DownloadDirectory, Path.GetFileName(response.DownloadURL.LocalPath))
            };
            var proxies = new string[] { null }.Concat((options.ProxyList ?? "")
                .Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Trim()));
            var rounds = options.DisableAutomaticRetry ? 1 : 3;
            for (var round = 0; round < rounds; round++)
            {
                foreach (var proxy in proxies)
                {
                    result.DownloadErrorCode = DownloadErrorCodes.None;
                    try
                    {
                        using (var client = new WebClient())
                        using (token.Register(client.CancelAsync))
                        {
                            if (proxy != null)
                            {
                                client.Proxy = new WebProxy(proxy);
                            }
                            client.DownloadProgressChanged += (s, e) => progress?.Report(e.ProgressPercentage);
                            await client.DownloadFileTaskAsync(EffectiveUri(response.DownloadURL), result.FilePath);
                        }
                        if (options.ValidateHash && !string.IsNullOrEmpty(response.Hash) &&
                            !string.Equals(Sha256Of(result.FilePath), response.Hash, StringComparison.OrdinalIgnoreCase))
                        {
                            File.Delete(result.FilePath);
                            result.DownloadErrorCode = DownloadErrorCodes.InvalidHashCode;
                            result.ErrorMessage = "The downloaded file does not match the hash the server named.";
                        }
                        return result;
                    }
                    catch (WebException e) when (e.Response is HttpWebResponse http)
                    {
                        result.DownloadErrorCode = DownloadErrorCodes.RemoteFileError;
                        result.ApiErrorCode = (int)http.StatusCode;
                        result.ErrorMessage = e.Message;
                        return result;
                    }
                    catch (WebException e) when (e.InnerException is IOException || e.InnerException is UnauthorizedAccessException)
                    {
                        result.DownloadErrorCode = DownloadErrorCodes.LocalFileError;
                        result.ErrorMessage = e.InnerException.Message;
                        return result;
                    }
                    catch (WebException e)
                    {
                        result.DownloadErrorCode = DownloadErrorCodes.ConnectionError;
                        result.ErrorMessage = e.Message;
                    }
                    catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
                    {
                        result.DownloadErrorCode = DownloadErrorCodes.LocalFileError;
                        result.ErrorMessage = e.Message;
                        return result;
                    }
                    if (token.IsCancellationRequested)
                    {
                        return result;
                    }
                }
            }
            return result;
        }

        internal static string Sha256Of(string path)
        {
            using (var sha = SHA256.Create())
            using (var stream = File.OpenRead(path))
            {
                return string.Concat(sha.ComputeHash(stream).Select(b => b.ToString("x2")));
            }
        }

        public void CancelDownloadingUpdate()
        {
            _download?.Cancel();
        }

        public Task InstallUpdateAsync(DownloadResult result, InstallOptions options)
        {
            return Task.Run(() =>
            {
                try
                {
                    if (!File.Exists(result?.FilePath))
                    {
                        throw new FileNotFoundException("The downloaded installer is missing.", result?.FilePath);
                    }
                    var start = new ProcessStartInfo(result.FilePath)
                    {
                        UseShellExecute = true,
                        Verb = "runas"
                    };
                    Process.Start(start);
                }
                catch (Exception e) when (!(e is UnableToInstallUpdateException))
                {
                    throw new UnableToInstallUpdateException("The update could not be installed.", e);
                }
            });
        }
    }
}
