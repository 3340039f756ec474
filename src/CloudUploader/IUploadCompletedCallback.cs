/*
 * Declares the callback run when an upload completes.
 */
namespace SnagitCommonDotNet.CloudUploader
{

	public interface IUploadCompletedCallback
	{
		void OnUploadComplete();
	};
}
