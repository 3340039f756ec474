/*
 * Upload settings that default to the live server, English, a visible progress window and keeping
 * the source file. SourceFile and TargetFilename start null and must be set before UploadToCloud
 * opens and names the upload.
 */
namespace SnagitCommonDotNet.CloudUploader
{
    public class UploadConfig : IUploadConfig
    {
        public UploadConfig()
        {
            TargetServer = ServerType.Live;
            TargetLanguage = LanguageType.English;
            ShowUploadProgress = true;
            AutoDeleteSourceFile = false;
        }

        public ServerType TargetServer { get; set; }
        public LanguageType TargetLanguage { get; set; }
        public bool ShowUploadProgress { get; set; }
        public bool AutoDeleteSourceFile { get; set; }
        public string SourceFile { get; set; }
        public string TargetFilename { get; set; }
    }
}
