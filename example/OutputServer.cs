// Serves the output manifest and plugin packages from this machine (127.0.0.1, a free port), as
// the host's manifest URL would from the update server.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Example
{
    /// <summary>
    /// Serves byte arrays kept in memory by name over HTTP on the loopback address, using
    /// HttpListener. Add and AddManifest fill the name-to-bytes map, and OnRequest answers each
    /// request on a callback thread by looking up the request path, so the map is locked on both
    /// sides. Every callback starts the next accept before it serves, which keeps the listener
    /// taking requests until Dispose closes it.
    /// </summary>
    public sealed class OutputServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Dictionary<string, byte[]> _files = new Dictionary<string, byte[]>();

        public OutputServer()
        {
            // Port 0 makes the OS pick a free port; the probe is stopped at once so that
            // HttpListener can bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            BaseUrl = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
            probe.Stop();
            _listener.Prefixes.Add(BaseUrl);
            _listener.Start();
            // Starts the accept loop; each OnRequest call starts the next one.
            _listener.BeginGetContext(OnRequest, null);
        }

        public string BaseUrl { get; }

        /// <summary>Serves the bytes at BaseUrl + name and returns that URL.</summary>
        public string Add(string name, byte[] content)
        {
            // Locked because OnRequest reads the map from another thread; adding an existing name
            // replaces its bytes.
            lock (_files)
                _files[name] = content;
            return BaseUrl + name;
        }

        /// <summary>A manifest listing each (plugin id, version, package URL).</summary>
        public string AddManifest(params (string Id, string Version, string Url)[] outputs)
        {
            var xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<outputs>\n");
            foreach (var o in outputs)
                xml.Append($"  <output id=\"{o.Id}\"><version>{o.Version}</version><file>{o.Url}</file></output>\n");
            xml.Append("</outputs>\n");
            return Add("outputs.xml", Encoding.UTF8.GetBytes(xml.ToString()));
        }

        private void OnRequest(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = _listener.EndGetContext(result);
                // The next accept starts before this request is served, so several requests can be
                // handled at once.
                _listener.BeginGetContext(OnRequest, null);
            }
            catch (Exception) { return; } // stopped
            byte[] content;
            lock (_files)
                _files.TryGetValue(context.Request.Url.AbsolutePath.TrimStart('/'), out content);
            // An unknown name gets 404 with an empty body.
            context.Response.StatusCode = content == null ? 404 : 200;
            if (content != null)
                context.Response.OutputStream.Write(content, 0, content.Length);
            context.Response.Close();
        }

        public void Dispose() => _listener.Close();
    }
}
