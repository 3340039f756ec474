/*
 * Icon choices for a custom message box, with None first.
 */
namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
    public enum CustomMessageBoxIconType
    {
        None,
        Information,
        Question,
        Alert,
        Error,
        Success
    }
}
