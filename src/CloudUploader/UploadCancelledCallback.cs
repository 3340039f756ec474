/*
 * Wraps an optional delegate behind IUploadCancelledCallback. WebAppUploader calls OnUploadCancel
 * when an upload is cancelled, and the call is forwarded only if a handler was set.
 */
namespace SnagitCommonDotNet.CloudUploader
{
    public class UploadCancelledCallback : IUploadCancelledCallback
    {
       
        private OnUploadCancelled _onUploadCancelledCallback;
        public delegate void OnUploadCancelled();

        public UploadCancelledCallback()
        {   
            _onUploadCancelledCallback = null; 
        }

        public void SetOnUploadCancelCallback( OnUploadCancelled onCancelledCallback )
        {
            _onUploadCancelledCallback = onCancelledCallback;
        }
       
        public void OnUploadCancel()
        {
            // With no handler set, the notification is dropped silently.
            if( _onUploadCancelledCallback != null )
            {
                _onUploadCancelledCallback();
            }
        }
    }
}
