using SnagitCommonDotNet.OfflineActivation.UI;

namespace SnagitCommonDotNet.OfflineActivation
{
    /// <summary>
    /// Dialogs for activating and deactivating without a network connection.
    /// </summary>
    public interface IOfflineActivation
    {
        
        /// <summary>
        /// Displays a dialog a user can use to activate.
        /// Only listed on the interface for testing.
        /// </summary>
        /// <returns>User's activation dialog result</returns>
        OfflineActivationDialogResult ShowOfflineActivationDialog(string activationCertificateRequest);

        /// <summary>
        /// Displays a dialog a user can use to deactivate.
        /// Only listed on the interface for testing.
        /// </summary>
        /// <returns>True if successfully deactivated, false otherwise</returns>
        bool ShowOfflineDeactivationDialog();
    }
}
