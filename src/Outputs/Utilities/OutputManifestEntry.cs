using System;

namespace SnagitCommonDotNet.Outputs.Utilities
{
    /// <summary>
    /// Represents an entry into the manifest xml file
    /// </summary>
    internal struct OutputManifestEntry
    {
        //PluginId of the output
        public string Id { get; set; }

        //latest version of the output
        public Version Version {get;set;}
        
        //the download link for the output
        public string PackageUrl { get; set; }
    }
}
