// Stand-in for the storage client of the maker's cloud services client library (not served by any
// registry): uploads a stream with a POST to {storage base}/files?name=..., reporting progress as
// the bytes are written, and answers the stored file's id and content URL.
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Apis.Upload;
using ObsaDex.CloudServices.Api.OAuth;

namespace ObsaDex.CloudServices.Api.Apis.Upload
{
    public class ObsaDexFile
    {
        public string Id { get; set; }
        public string ContentUrl { get; set; }
    }

    public class UploadFailedException : Exception
    {
        public UploadFailedException(string message) : base(message)
        {
        }
    }
}

namespace ObsaDex.CloudServices.Api.Clients.Upload
{
    public class UploadProgressEventArgs : EventArgs
    {
        public UploadProgressEventArgs(long bytesSent, long totalBytes)
        {
            BytesSent = bytesSent;
            TotalBytes = totalBytes;
        }

        public long BytesSent { get; }
        public long TotalBytes { get; }
    }

    public class StorageClient
    {
        private readonly IOauth2AccessTokenProvider _tokens;
        private readonly string _baseUrl;

        public StorageClient(IOauth2AccessTokenProvider tokens, string baseUrl)
        {
            _tokens = tokens;
            _baseUrl = baseUrl;
        }

        public event EventHandler<UploadProgressEventArgs> UploadProgressChanged;

        /// <summary>Raised once the file is stored; a failed upload faults the task instead, a cancelled one ends Canceled.</summary>
        public event EventHandler UploadCompleted;

        public async Task<ObsaDexFile> UploadAsync(Stream stream, string fileName, CancellationToken cancellationToken)
        {
            var content = new ProgressContent(stream, this, cancellationToken);
            var url = CloudHttp.Url(_baseUrl, "files?name=" + Uri.EscapeDataString(fileName));
            var file = await CloudHttp.SendAsync<ObsaDexFile>(_tokens, HttpMethod.Post, url, content, cancellationToken).ConfigureAwait(false);
            UploadCompleted?.Invoke(this, EventArgs.Empty);
            return file;
        }

        /// <summary>Writes the stream in chunks and reports the bytes sent after each one.</summary>
        private class ProgressContent : HttpContent
        {
            private readonly Stream _source;
            private readonly StorageClient _owner;
            private readonly CancellationToken _cancellationToken;

            public ProgressContent(Stream source, StorageClient owner, CancellationToken cancellationToken)
            {
                _source = source;
                _owner = owner;
                _cancellationToken = cancellationToken;
            }

            protected override async Task SerializeToStreamAsync(Stream target, TransportContext context)
            {
                var buffer = new byte[64 * 1024];
                long total = _source.Length, sent = 0;
                int read;
                while ((read = await _source.ReadAsync(buffer, 0, buffer.Length, _cancellationToken).ConfigureAwait(false)) > 0)
                {
                    await target.WriteAsync(buffer, 0, read, _cancellationToken).ConfigureAwait(false);
                    sent += read;
                    _owner.UploadProgressChanged?.Invoke(_owner, new UploadProgressEventArgs(sent, total));
                }
            }

            protected override bool TryComputeLength(out long length)
            {
                length = _source.Length - _source.Position;
                return true;
            }
        }
    }
}
