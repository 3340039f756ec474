namespace SnagitCommonDotNet.OfflineActivation.ReusableDialog.DataTypes
{
    /// <summary>
    /// Enum corresponding to ReusableDialouge button types.
    /// </summary>
    public enum ReusableDialogButtonType
    {
        /// <summary>
        /// None means no button was chosen.
        /// </summary>
        None,
        PrimaryButton,
        SecondaryButton,
        ThirdButton
    }
}
