using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using ObsaDex.CloudServices.Api;
using ObsaDex.CloudServices.Api.Apis;
using ObsaDex.CloudServices.Api.Apis.Library;
using ObsaDex.CloudServices.Api.Apis.Library.Model;
using ObsaDex.CloudServices.Api.Apis.Upload;
using ObsaDex.CloudServices.Api.Clients.Upload;
using ObsaDex.CloudServices.Api.OAuth;
using ObsaDex.CloudServices.StandIn;
using SnagitCommonDotNet.CloudUploader;
using Xunit;

// The tests block on tasks on purpose: WebAppUploader waits on them the same way.
#pragma warning disable xUnit1031

namespace SnagitCommonDotNet.Tests
{
    /// <summary>
    /// WebAppUploader holds a WPF window and cannot load under Mono; these tests join the server
    /// configuration, the token and the cloud clients the way its constructor and completion do,
    /// against the stand-in server.
    /// </summary>
    public class CloudUploaderTests
    {
        static (IServerConfig, IOauth2AccessTokenProvider) Connect(CloudStandInServer server, IToken token)
        {
            Environment.SetEnvironmentVariable("OBSADEX_CLOUD_URL", server.BaseUrl);
            var config = new DevelopmentServerFactory().MakeServerConfiguration();
            var request = new AccessTokenRequestConfig(config.ClientId, config.ClientSecret, config.StsBaseUrl, new Uri(config.RedirectUrl), new[] { config.Scope });
            return (config, new ExistingTokenPairAccessTokenProvider(request, token.ToObsaDexAccessToken()));
        }

        [Fact]
        public void Upload_ThenMetadataAndPublish_WaitedOn_PublishTheStoredFile()
        {
            using (var server = new CloudStandInServer())
            {
                var (config, tokens) = Connect(server, new Token { AccessToken = "access", ObsadexId = "user-1" });
                var storage = new StorageClient(tokens, config.StorageBaseUrl);
                var percentages = new List<int>();
                int completions = 0;
                storage.UploadProgressChanged += (s, e) => percentages.Add((int)((double)e.BytesSent / e.TotalBytes * 100));
                storage.UploadCompleted += (s, e) => completions++;
                var bytes = Enumerable.Range(0, 200000).Select(i => (byte)i).ToArray();

                var file = storage.UploadAsync(new MemoryStream(bytes), "p1_s1.png", CancellationToken.None).Result;

                Assert.Equal(1, completions);
                Assert.Equal(100, percentages.Last());
                Assert.True(percentages.Count > 1);
                // The fault mended in WebAppUploader: a task an async method returns cannot be run
                // synchronously; waiting on it lets metadata and publish finish.
                var setMetadata = new FileMetadataApi(tokens, new Uri(config.MetadataBaseUrl))
                    .SetAsync(file.Id, new[] { new MetadataEntry { Name = "source", Value = "test" } });
                Assert.Throws<InvalidOperationException>(() => setMetadata.RunSynchronously());
                setMetadata.Wait();
                Assert.Equal("test", setMetadata.Result.Single(e => e.Name == "source").Value);
                var captures = new CapturesApi(tokens, new ApiConfig(config.ApiBaseUrl));
                captures.PublishCapturesAsync(new CapturePublishRequest(new List<CaptureJobRequest> { new CaptureJobRequest(file.Id, "web-assembly", "{ ProjectId: 'p1', SceneId: 's1' }") })).Wait();

                var published = captures.ListCapturesAsync().Result.Publishes.Single();
                Assert.Equal(file.Id, published.FileId);
                Assert.Equal("web-assembly", published.JobType);
                Assert.Equal(file.ContentUrl, captures.GetCaptureDetailAsync(published.PublishId).Result.Url.ToString());
                Assert.Equal(bytes, new WebClient().DownloadData(file.ContentUrl));
            }
        }

        [Fact]
        public void Upload_WithoutAccessToken_FaultsOnce_AndMetadataOfUnknownFileFails()
        {
            using (var server = new CloudStandInServer())
            {
                var (config, tokens) = Connect(server, new Token { ObsadexId = "user-1" });
                var storage = new StorageClient(tokens, config.StorageBaseUrl);
                int completions = 0;
                storage.UploadCompleted += (s, e) => completions++;

                var upload = storage.UploadAsync(new MemoryStream(new byte[10]), "a.png", CancellationToken.None);

                // Only the fault continuation of WebAppUploader runs the completion, not the event too.
                var error = Assert.Throws<AggregateException>(() => upload.Wait());
                Assert.IsType<UploadFailedException>(error.InnerException);
                Assert.True(upload.IsFaulted);
                Assert.Equal(0, completions);

                var (_, signedIn) = Connect(server, new Token { AccessToken = "access" });
                var metadata = new FileMetadataApi(signedIn, new Uri(config.MetadataBaseUrl)).SetAsync("missing", new MetadataEntry[0]);
                Assert.IsType<UploadFailedException>(Assert.Throws<AggregateException>(() => metadata.Wait()).InnerException);
            }
        }
    }
}
