/*
 * Web-app settings: a non-blank SceneId puts WebAppUploader into web-app mode, and the Metadata
 * entries are attached after upload.
 */
using System.Collections.Generic;

namespace SnagitCommonDotNet.CloudUploader
{
    public class WebAppConfig : IWebAppConfig
    {
        public WebAppConfig()
        {
            // empty constructor
        }

        public string ProjectId { get; set; }
        public string SceneId { get; set; }
        public Dictionary<string, string> Metadata { get; set; }
    }
}
