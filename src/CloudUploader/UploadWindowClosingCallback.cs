using System;

namespace SnagitCommonDotNet.CloudUploader
{
    /// <summary>
    /// Adapter that forwards the progress window closing to a plain delegate.
    /// </summary>
    public class UploadWindowClosingCallback : IUploadWindowClosingCallback
    {
        public delegate void OnUploadWindowClosingCallback();
        private OnUploadWindowClosingCallback _onWindowClosingCallback;

        // Default constructor
        public UploadWindowClosingCallback()
        {
            _onWindowClosingCallback = null; 
        }

        // Listen for the Progress Window to close.
        public void SetUploadWindowClosingCallback( OnUploadWindowClosingCallback onClosingWindowCallback )
        {
            _onWindowClosingCallback = onClosingWindowCallback;
        }
       
        // Notify the callback that the window is closing.
        public void OnWindowClosing()
        {
            if( _onWindowClosingCallback != null )
            {
                _onWindowClosingCallback();
            }
        }
    }
}
