/*
 * Groups message boxes by feature area. Uncategorized is 0 and the rest count up in order, so
 * reordering members changes their numeric values.
 */
namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
    public enum MessageBoxCategory
    {
        Uncategorized = 0,
        Capture,
        Simplify,
        Plugin,
        Translation,
        Recording,
        Ocr,
        VideoEditing,
        AssetStore,
        Template,
        Stamp,
        Theme,
        Licensing,
        Printer,
        VideoFromImages,
        BatchConvert,
        Save,
        Load,
        Library,
        VideoRecovery,
        Sharing,
        CombineVideos
    }
}
