/*
 * Three message box responses: Yes, No and Cancel.
 */
namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
    public enum MessageBoxResponse
    {
        Yes,
        No,
        Cancel
    }
}
