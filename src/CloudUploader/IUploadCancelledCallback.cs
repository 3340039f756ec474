/*
 * Declares the callback run when an upload is cancelled.
 */
namespace SnagitCommonDotNet.CloudUploader
{
	public interface IUploadCancelledCallback
	{
		void OnUploadCancel();
	}
}
