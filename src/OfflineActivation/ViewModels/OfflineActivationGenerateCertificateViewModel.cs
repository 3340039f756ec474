/*
 * Delegate types for a parameterless dialog call and for writing a string to a path, the same
 * shape as File.WriteAllText.
 */
namespace SnagitCommonDotNet.OfflineActivation.ViewModels
{
    public delegate void ShowDialogFunction();
    public delegate void WriteAllTextFunction(string path, string contents);
}
