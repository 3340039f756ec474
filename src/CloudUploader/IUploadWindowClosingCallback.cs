/*
 * Declares the callback run when the upload window is closing.
 */
namespace SnagitCommonDotNet.CloudUploader
{
	public interface IUploadWindowClosingCallback
	{
		void OnWindowClosing();
	}
}
