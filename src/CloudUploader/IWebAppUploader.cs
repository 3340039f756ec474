/*
 * Declares an uploader to a web app or the cloud, with setters that register callbacks for
 * completion, cancellation, progress and window closing.
 */
namespace SnagitCommonDotNet.CloudUploader
{
	public interface IWebAppUploader
	{
		void UploadToWebApp(IWebAppConfig appInfo);
		void UploadToCloud();
		void SetUploadCompletedCallback(IUploadCompletedCallback callback);
		void SetUploadCancelledCallback(IUploadCancelledCallback callback);
		void SetUploadProgressChangedCallback(IUploadProgressChangedCallback callback);
		void SetProgressWindowClosedCallback(IUploadWindowClosingCallback callback);
	}
}
