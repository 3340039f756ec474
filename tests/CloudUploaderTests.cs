/*
 * Runs one capture end to end against CloudStandInServer. The bytes go up through StorageClient,
 * and the returned file's Id feeds FileMetadataApi and then CapturesApi. The published list and a
 * plain download are then checked against that file. Every client takes its URL from the
 * configuration that DevelopmentServerFactory builds, so OBSADEX_CLOUD_URL is set before that
 * configuration is made.
 */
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
using ObsaDex.CloudServices.Api.Clients.Upload;
using ObsaDex.CloudServices.Api.OAuth;
using ObsaDex.CloudServices.StandIn;
using SnagitCommonDotNet.CloudUploader;
using Xunit;

// The test blocks on tasks on purpose: WebAppUploader waits on them the same way.
#pragma warning disable xUnit1031

namespace SnagitCommonDotNet.Tests
{
    /// <summary>
    /// WebAppUploader holds a WPF window and cannot load under Mono; this test joins the server
    /// configuration, the token and the cloud clients the way its constructor and completion do,
    /// against the stand-in server.
    /// </summary>
    public class CloudUploaderTests
    {
        [Fact]
        public void Upload_ThenMetadataAndPublish_PublishTheStoredFileWithTheTokenPairsAccessToken()
        {
            using (var server = new CloudStandInServer())
            {
                Environment.SetEnvironmentVariable("OBSADEX_CLOUD_URL", server.BaseUrl);
                var config = new DevelopmentServerFactory().MakeServerConfiguration();
                var request = new AccessTokenRequestConfig(config.ClientId, config.ClientSecret, config.StsBaseUrl, new Uri(config.RedirectUrl), new[] { config.Scope });
                // All three clients share this provider, whose access token is the literal access;
                // the test later checks that the server received it.
                var tokens = new ExistingTokenPairAccessTokenProvider(request, new Token { AccessToken = "access" }.ToObsaDexAccessToken());
                // Byte i is i mod 256 (the cast keeps the low byte, so 256 gives 0), which makes a
                // short or reordered download fail the last assert.
                var bytes = Enumerable.Range(0, 200000).Select(i => (byte)i).ToArray();

                var storage = new StorageClient(tokens, config.StorageBaseUrl);
                int completions = 0, percent = 0;
                storage.UploadCompleted += (s, e) => completions++;
                // Keeps only the last event's share: 100000 of 200000 bytes gives 50, and only a
                // final event that reports all 200000 gives the 100 asserted.
                storage.UploadProgressChanged += (s, e) => percent = (int)((double)e.BytesSent / e.TotalBytes * 100);
                var file = storage.UploadAsync(new MemoryStream(bytes), "p1_s1.png", CancellationToken.None).Result;
                Assert.Equal(1, completions);
                Assert.Equal(100, percent);
                Assert.Equal("access", server.AccessToken);
                var metadata = new FileMetadataApi(tokens, new Uri(config.MetadataBaseUrl))
                    .SetAsync(file.Id, new[] { new MetadataEntry { Name = "source", Value = "test" } }).Result;
                Assert.Equal("test", metadata.Single(m => m.Name == "source").Value);
                var captures = new CapturesApi(tokens, new ApiConfig(config.ApiBaseUrl));
                captures.PublishCapturesAsync(new CapturePublishRequest(new List<CaptureJobRequest> { new CaptureJobRequest(file.Id, "web-assembly", "{ ProjectId: 'p1', SceneId: 's1' }") })).Wait();

                // Exactly one publish may exist, and its Url must be the ContentUrl that the
                // upload returned.
                Assert.Equal(file.ContentUrl, captures.ListCapturesAsync().Result.Publishes.Single().Url.ToString());
                Assert.Equal(bytes, new WebClient().DownloadData(file.ContentUrl));
            }
        }
    }
}
