/*
 * Holds the project and scene identifiers and string metadata passed with a web app upload.
 */
using System.Collections.Generic;

namespace SnagitCommonDotNet.CloudUploader
{
	public interface IWebAppConfig
	{
	    string ProjectId { set; get; }
	    string SceneId { set; get; }
        Dictionary<string, string> Metadata { get; set; }
    }
}
