// Stand-in for the metadata and captures APIs of the maker's cloud services client library (not
// served by any registry): file metadata is set with a PUT to {metadata base}/files/{id}/metadata;
// captures are published with a POST to {api base}/captures/publish, listed with a GET of
// {api base}/captures and read one by one with a GET of {api base}/captures/{publishId}.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Apis.Library.Model;
using ObsaDex.CloudServices.Api.OAuth;

namespace ObsaDex.CloudServices.Api.Apis
{
    public class MetadataEntry
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public interface IFileMetadataApi
    {
        Task<MetadataEntry[]> SetAsync(string fileId, MetadataEntry[] entries);
    }

    public class FileMetadataApi : IFileMetadataApi
    {
        private readonly IOauth2AccessTokenProvider _tokens;
        private readonly Uri _baseUri;

        public FileMetadataApi(IOauth2AccessTokenProvider tokens, Uri baseUri)
        {
            _tokens = tokens;
            _baseUri = baseUri;
        }

        /// <summary>Adds or replaces the entries by name; answers all entries the file now has.</summary>
        public Task<MetadataEntry[]> SetAsync(string fileId, MetadataEntry[] entries)
        {
            var url = CloudHttp.Url(_baseUri.ToString(), "files/" + Uri.EscapeDataString(fileId) + "/metadata");
            return CloudHttp.SendAsync<MetadataEntry[]>(_tokens, HttpMethod.Put, url, CloudHttp.Json(entries));
        }
    }
}

namespace ObsaDex.CloudServices.Api.Apis.Library.Model
{
    public class CaptureJobRequest
    {
        public CaptureJobRequest(string fileId, string jobType, string jobData)
        {
            FileId = fileId;
            JobType = jobType;
            JobData = jobData;
        }

        public string FileId { get; }
        public string JobType { get; }
        public string JobData { get; }
    }

    public class CapturePublishRequest
    {
        public CapturePublishRequest(List<CaptureJobRequest> jobs)
        {
            Jobs = jobs;
        }

        public List<CaptureJobRequest> Jobs { get; }
    }

    /// <summary>Named by the uploader's own request class; no member of it is called.</summary>
    public class PublishRequest
    {
    }

    public class Capture
    {
        public string PublishId { get; set; }
        public Uri Url { get; set; }
    }

    public class CaptureList
    {
        public List<Capture> Publishes { get; set; }
    }
}

namespace ObsaDex.CloudServices.Api.Apis.Library
{
    public interface ICapturesApi
    {
        Task<CaptureList> PublishCapturesAsync(CapturePublishRequest request);
        Task<CaptureList> ListCapturesAsync();
        Task<Capture> GetCaptureDetailAsync(string publishId);
    }

    public class CapturesApi : ICapturesApi
    {
        private readonly IOauth2AccessTokenProvider _tokens;
        private readonly ApiConfig _config;

        public CapturesApi(IOauth2AccessTokenProvider tokens, ApiConfig config)
        {
            _tokens = tokens;
            _config = config;
        }

        /// <summary>Answers the captures this request published.</summary>
        public Task<CaptureList> PublishCapturesAsync(CapturePublishRequest request)
        {
            return CloudHttp.SendAsync<CaptureList>(_tokens, HttpMethod.Post, CloudHttp.Url(_config.BaseUrl, "captures/publish"), CloudHttp.Json(request));
        }

        public Task<CaptureList> ListCapturesAsync()
        {
            return CloudHttp.SendAsync<CaptureList>(_tokens, HttpMethod.Get, CloudHttp.Url(_config.BaseUrl, "captures"), null);
        }

        public Task<Capture> GetCaptureDetailAsync(string publishId)
        {
            return CloudHttp.SendAsync<Capture>(_tokens, HttpMethod.Get, CloudHttp.Url(_config.BaseUrl, "captures/" + Uri.EscapeDataString(publishId)), null);
        }
    }
}
