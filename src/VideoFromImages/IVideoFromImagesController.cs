namespace SnagitCommonDotNet.VideoFromImages
{
    /// <summary>
    /// Interface for controlling the VideoFromImages engine in Snagit, used by SnagitEngine.dll, and
    /// ScreenRecorder.dll.
    /// </summary>
    public interface IVideoFromImagesController
    {
        /// <summary>
        /// Gets the current state
        /// </summary>
        /// <returns>Returns the current state</returns>
        VideoFromImagesStates GetCurrentState();

        /// <summary>
        /// Gets the current position
        /// </summary>
        /// <returns>Returns the current position</returns>
        VideoFromImagesPosition GetCurrentPosition();
        
    }

    /// <summary>
    /// Interface for when an interaction occurs within VideoFromImages (used by SnagitEngine.dll, and ScreenRecorder.dll)
    /// </summary>
    public interface IVideoFromImagesInterop
    {
        /// <summary>
        /// Called when an interaction occurs that signals the state of VideoFromImages has changed
        /// </summary>
        /// <param name="state">The new state of VideoFromImages</param>
        void OnCurrentStateChanged(VideoFromImagesStates state);

        /// <summary>
        /// Called when an interaction occurs that signals the position of VideoFromImages has changed
        /// </summary>
        /// <param name="pos">The position of VideoFromImages</param>
        void OnCurrentImageChanged(VideoFromImagesPosition pos);
    }

    /// <summary>
    /// Enumeration of the possible states of VideoFromImages
    /// </summary>
    public enum VideoFromImagesStates
    {
        /// <summary>
        /// The interface passes these values between .NET and the engine DLLs, so reordering or
        /// inserting members changes the underlying number a caller on the other side receives.
        /// </summary>
        On,
        Off,
        Busy
    }

    /// <summary>
    /// Enumeration of the possible positions within VideoFromImages
    /// </summary>
    public enum VideoFromImagesPosition
    {
        /// <summary>
        /// Position tells whether the current image is at either end or in between, so a move that
        /// is valid in Middle may not be valid at First or Last.
        /// </summary>
        First,
        Last,
        Middle
    }
}
