// Stand-in for the maker's update web service (not available here): a small HTTP server on
// 127.0.0.1 that answers an update check from the product version asked about, naming its own
// installer download, and serves that installer. Point the client at it with the environment
// variable OBSADEX_UPDATER_SERVER set to BaseAddress.
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace TSCUpdater
{
    public class UpdateServerStandIn : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Version _latestVersion;
        private readonly byte[] _installer;
        private const string InstallerName = "setup.exe";

        public UpdateServerStandIn(Version latestVersion, byte[] installer)
        {
            _latestVersion = latestVersion;
            _installer = installer;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            BaseAddress = $"http://127.0.0.1:{port}/";
            _listener.Prefixes.Add(BaseAddress);
            _listener.Start();
            Task.Run(ServeAsync);
        }

        public string BaseAddress { get; }

        private async Task ServeAsync()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException)
                {
                    return;
                }
                Answer(context);
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            byte[] body;
            if (request.Url.AbsolutePath.EndsWith("/" + InstallerName, StringComparison.OrdinalIgnoreCase))
            {
                body = _installer;
                context.Response.ContentType = "application/octet-stream";
            }
            else if (Version.TryParse(request.QueryString["version"], out var asked))
            {
                body = Encoding.UTF8.GetBytes(asked < _latestVersion ? UpdateXml() : "<UpdateResponse />");
                context.Response.ContentType = "text/xml";
            }
            else
            {
                context.Response.StatusCode = 404;
                body = new byte[0];
            }
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        private string UpdateXml()
        {
            string hash;
            using (var sha = SHA256.Create())
            {
                hash = string.Concat(sha.ComputeHash(_installer).Select(b => b.ToString("x2")));
            }
            return "<UpdateResponse>" +
                   $"<NextVersion>{_latestVersion}</NextVersion>" +
                   "<ReleaseNotesURL />" +
                   $"<DownloadURL>{BaseAddress}{InstallerName}</DownloadURL>" +
                   $"<Hash>{hash}</Hash>" +
                   "</UpdateResponse>";
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
