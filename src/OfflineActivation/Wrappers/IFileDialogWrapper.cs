/*
 * File dialog contract with the usual settings, a bool result from ShowDialog, and methods to
 * create and reset the dialog.
 */
namespace SnagitCommonDotNet.OfflineActivation.Wrappers
{
    public interface IFileDialogWrapper
    {
        string FileName { get; set; }
        string InitialDirectory { get; set; }
        string Filter { get; set; }
        int FilterIndex { get; set; }
        string Title { get; set; }
        string[] FileNames { get; }
        bool ShowDialog();
        void ResetFileDialog();
        void CreateFileDialog();
    }
}
