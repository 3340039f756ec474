/*
 * Forwards upload progress to an optional delegate. WebAppUploader calls OnUploadProgress with the
 * configured target file name and an integer percentage taken from bytes sent over total bytes.
 * Nothing happens until a handler is set, and setting a new one replaces the old.
 */
namespace SnagitCommonDotNet.CloudUploader
{
    public class UploadProgressChangedCallback : IUploadProgressChangedCallback
    {
        public delegate void OnUploadProgressChanged(string targetFileName, int progressPercentage);
        private OnUploadProgressChanged _onUploadProgressChangedCallback;


        public UploadProgressChangedCallback()
        {
            _onUploadProgressChangedCallback = null; 
        }

        public void SetOnUploadProgressChangedCallback( OnUploadProgressChanged onProgressChangedCallback )
        {
            _onUploadProgressChangedCallback = onProgressChangedCallback;
        }
       
        public void OnUploadProgress( string targetFileName, int progressPercentage )
        {
            if( _onUploadProgressChangedCallback != null )
            {
                _onUploadProgressChangedCallback( targetFileName, progressPercentage );
            }
        }
    }
}
