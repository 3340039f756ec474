namespace SnagitCommonDotNet.Utilities
{
    /// <summary>
    /// Names the process on the other side of a call.
    /// </summary>
    public enum SnagitProcess
    {
        Capture,
        Editor
    }

    /// <summary>
    /// Each call acts on the process associated with the caller.
    /// </summary>
    public interface ISnagitProcessController
    {
        /// <summary>
        ///  closes the snagit process associated with the caller
        /// </summary>
        void CloseSnagit();

        /// <summary>
        ///  Indicates if the snagit process associated with the caller can be closed
        /// </summary>
        bool CanCloseSnagit();

        /// <summary>
        ///  Is the AppointingWizard or Editor visible
        /// </summary>
        bool IsEditorUIVisible();

        /// <summary>
        ///  Indicates if CaptureUI is visible
        /// </summary>
        bool IsCaptureUIVisible();
    }
}
