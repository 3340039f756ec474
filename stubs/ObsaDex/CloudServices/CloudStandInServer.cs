// Stand-in for the cloud library servers (storage, file metadata and captures) that the stub
// client in this folder calls. An HttpListener on 127.0.0.1 keeps the uploaded files, their
// metadata and the published captures in memory and answers from what it stored. Start it, then
// set OBSADEX_CLOUD_URL to its BaseUrl so the clients call it instead of the hosts they are given.
// Every call but a content download needs a bearer token.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ObsaDex.CloudServices.StandIn
{
    public sealed class CloudStandInServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Dictionary<string, byte[]> _files = new Dictionary<string, byte[]>();
        private readonly Dictionary<string, JObject> _fileInfo = new Dictionary<string, JObject>();
        private readonly Dictionary<string, Dictionary<string, string>> _metadata = new Dictionary<string, Dictionary<string, string>>();
        private readonly List<JObject> _captures = new List<JObject>();

        /// <summary>Listens on a free port of 127.0.0.1.</summary>
        public CloudStandInServer()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            BaseUrl = "http://127.0.0.1:" + port + "/";
            _listener.Prefixes.Add(BaseUrl);
            _listener.Start();
            Task.Run(Serve);
        }

        public string BaseUrl { get; }

        /// <summary>The bearer token of the last call that had one.</summary>
        public string AccessToken { get; private set; }

        public void Dispose()
        {
            _listener.Close();
        }

        private async Task Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync().ConfigureAwait(false);
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    lock (_files)
                        Answer(context.Request, context.Response);
                }
                catch (Exception e)
                {
                    Reply(context.Response, 500, new JObject { ["error"] = e.Message });
                }
            }
        }

        private void Answer(HttpListenerRequest request, HttpListenerResponse response)
        {
            // Path: /{original host}/.../files/{id}/content|metadata or /{original host}/.../captures[/publish]
            var segments = request.Url.AbsolutePath.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToList();
            int at = Math.Max(segments.LastIndexOf("files"), segments.LastIndexOf("captures"));
            var route = at < 0 ? new List<string>() : segments.Skip(at).ToList();
            var method = request.HttpMethod;
            var root = request.Url.GetLeftPart(UriPartial.Authority) + "/" + string.Join("/", segments.Take(at + 1).Select(Uri.EscapeDataString));

            if (method == "GET" && route.Count == 3 && route[0] == "files" && route[2] == "content")
            {
                if (!_files.TryGetValue(route[1], out var bytes))
                    Reply(response, 404, new JObject { ["error"] = "no such file" });
                else
                    Reply(response, 200, bytes, "application/octet-stream");
                return;
            }
            var auth = request.Headers["Authorization"] ?? "";
            if (!auth.StartsWith("Bearer ") || auth.Trim().Length <= "Bearer".Length)
            {
                Reply(response, 401, new JObject { ["error"] = "no access token" });
                return;
            }
            AccessToken = auth.Substring("Bearer ".Length);

            if (method == "POST" && route.Count == 1 && route[0] == "files")
            {
                var id = Guid.NewGuid().ToString("N");
                using (var body = new MemoryStream())
                {
                    request.InputStream.CopyTo(body);
                    _files[id] = body.ToArray();
                }
                _metadata[id] = new Dictionary<string, string>();
                _fileInfo[id] = new JObject { ["Id"] = id, ["ContentUrl"] = root + "/" + id + "/content" };
                Reply(response, 201, _fileInfo[id]);
            }
            else if (route.Count == 3 && route[0] == "files" && route[2] == "metadata" && method == "PUT")
            {
                if (!_metadata.TryGetValue(route[1], out var entries))
                {
                    Reply(response, 404, new JObject { ["error"] = "no such file" });
                    return;
                }
                foreach (var entry in JArray.Parse(ReadText(request)))
                    entries[(string)entry["Name"]] = (string)entry["Value"];
                Reply(response, 200, new JArray(entries.Select(e => new JObject { ["Name"] = e.Key, ["Value"] = e.Value })));
            }
            else if (method == "POST" && route.Count == 2 && route[0] == "captures" && route[1] == "publish")
            {
                var jobs = (JArray)JObject.Parse(ReadText(request))["Jobs"];
                if (jobs.Count == 0 || jobs.Any(j => !_files.ContainsKey((string)j["FileId"] ?? "")))
                {
                    Reply(response, 400, new JObject { ["error"] = "no job, or a job for an unknown file" });
                    return;
                }
                var published = jobs.Select(j => new JObject
                {
                    ["PublishId"] = Guid.NewGuid().ToString("N"),
                    ["FileId"] = j["FileId"],
                    ["JobType"] = j["JobType"],
                    ["JobData"] = j["JobData"],
                    ["Url"] = _fileInfo[(string)j["FileId"]]["ContentUrl"],
                }).ToList();
                _captures.AddRange(published);
                Reply(response, 200, new JObject { ["Publishes"] = new JArray(published) });
            }
            else if (method == "GET" && route.Count == 1 && route[0] == "captures")
            {
                Reply(response, 200, new JObject { ["Publishes"] = new JArray(_captures) });
            }
            else
            {
                Reply(response, 404, new JObject { ["error"] = "no route " + method + " " + request.Url.AbsolutePath });
            }
        }

        private static string ReadText(HttpListenerRequest request)
        {
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                return reader.ReadToEnd();
        }

        private static void Reply(HttpListenerResponse response, int status, JToken json)
        {
            Reply(response, status, Encoding.UTF8.GetBytes(json.ToString(Formatting.None)), "application/json");
        }

        private static void Reply(HttpListenerResponse response, int status, byte[] body, string contentType)
        {
            response.StatusCode = status;
            response.ContentType = contentType;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }
    }
}
