/*
 * Gives the id string of each output that the program refers to by name, so callers read an id
 * through a property instead of repeating its text.
 */
namespace SnagitCommonDotNet.Outputs
{
    /// <summary>
    /// The ids of the outputs the program knows by name.
    /// </summary>
    public interface IOutputIdProvider
    {
        string EmailId { get; }
        string FtpId { get; }
        string ProgramId { get; }
        string ClipboardId { get; }
        string FileId { get; }
        string PrintId { get; }
        string WordId { get; }
        string PowerpointId { get; }
        string ExcelId { get; }
        string Onenote2013Id { get; }
        string ScreencastId { get; }
        string CamtasiaId { get; }
        string YoutubeId { get; }
        string GoogleDriveId { get; }
        string EvernoteId { get; }
        string FacebookId { get; }
        string TwitterId { get; }
        string RelayId { get; }
        string DropboxId { get; }
    }
}
