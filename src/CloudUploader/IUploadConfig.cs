/*
 * Declares upload settings: the target server and language, whether to show progress or delete the
 * source file, and the source and target filenames.
 */
namespace SnagitCommonDotNet.CloudUploader
{
	public enum LanguageType
	{
		English,
		German,
		Japanese
	}

	public enum ServerType
	{
		Development,
		Stage,
		Live
	}

	public interface IUploadConfig
	{
		ServerType TargetServer { get; set; }

		LanguageType TargetLanguage { get; set; }

		bool ShowUploadProgress { get; set; }

		bool AutoDeleteSourceFile { get; set; }

		string SourceFile { get; set; }

		string TargetFilename { get; set; }
	}
}
