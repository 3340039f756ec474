namespace SnagitCommonDotNet.Outputs.Utilities
{
   using System.Threading.Tasks;

   /// <summary>
   /// Internal interface to download updates for outputs
   /// </summary>
   internal interface IOutputDownloader
   {
      /// <summary>
      /// Downloads the update manifest for an output feature
      /// </summary>
      Task<string> DownloadOutputManifestXmlAsync();

      /// <summary>
      /// Downloads the .tscplugin package needed to update an output feature.
      /// </summary>
      Task<string> DownloadOutputPackageAsync(string url);
   }
}
