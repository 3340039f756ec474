/*
 * Downloads the output manifest and output package files over HTTP, each call using its own
 * HttpClient that is disposed afterwards. HTTP request failures come back as empty strings, which
 * callers treat as failure.
 */
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace SnagitCommonDotNet.Outputs.Utilities
{
    internal class OutputDownloader : IOutputDownloader
    {
        private readonly IOutputController _outputController;
        public OutputDownloader(IOutputController outputController)
        {
            _outputController = outputController;
        }

        /// <returns>A string representing the output manifest xml</returns>
        public async Task<string> DownloadOutputManifestXmlAsync()
        {
            string manifestUrl = _outputController.GetOutputManifestUrl();
            using (var client = new HttpClient())
            {
                try
                {
                    // Returns the body as text; an HttpRequestException, such as one from a
                    // non-success status, becomes an empty string.
                    return await client.GetStringAsync(manifestUrl);
                }
                catch (HttpRequestException) { return string.Empty; }
            }
        }

        /// <summary>
        /// Asynchronosly downloads the package file to our local system. `tscplugin` file extension
        /// </summary>
        /// <param name="url">the url to download from</param>
        /// <returns>the name of the file that was downloaded</returns>
        public async Task<string> DownloadOutputPackageAsync(string url)
        {
            try
            {
                using (var client = new HttpClient())
                {
                    var responseBytes = await client.GetByteArrayAsync(url);
                    // GetTempFileName creates an empty .tmp file that the bytes then fill. The
                    // move renames it to the package extension, so the returned path is the
                    // renamed file and the .tmp path no longer exists.
                    string tempFile = Path.GetTempFileName();
                    File.WriteAllBytes(tempFile, responseBytes);

                    string newFile = Path.ChangeExtension(tempFile, OutputInstaller.PackageExtension);
                    File.Move(tempFile, newFile);
                    return newFile;
                }
            }
            catch (HttpRequestException) { return string.Empty; }
        }
    }
}
