namespace SnagitCommonDotNet.OfflineActivation.UI
{
    /// <summary>
    /// How the user left the offline activation dialog.
    /// </summary>
    public enum OfflineActivationDialogResult
    {
        Canceled,
        Activated
    }
}
