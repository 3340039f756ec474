/*
 * Wraps an optional delegate behind IUploadCompletedCallback. WebAppUploader calls
 * OnUploadComplete after publishing, and the call reaches the handler only if one was set.
 */
namespace SnagitCommonDotNet.CloudUploader
{
    public class UploadCompletedCallback : IUploadCompletedCallback
    {
        private OnUploadCompleted _onUploadCompleteCallback;
        public delegate void OnUploadCompleted();

        public UploadCompletedCallback()
        {   
            _onUploadCompleteCallback = null; 
        }

        public void SetOnUploadCompleteCallback( OnUploadCompleted onCompleteCallback )
        {
            _onUploadCompleteCallback = onCompleteCallback;
        }
       
        public void OnUploadComplete()
        {
            // With no handler set, the notification is dropped silently.
            if( _onUploadCompleteCallback != null )
            {
                _onUploadCompleteCallback();
            }
        }
    }
}
