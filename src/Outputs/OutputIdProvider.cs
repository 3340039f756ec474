/*
 * Supplies fixed ID strings for each known output: short numeric strings for some and braced GUID
 * strings for the rest. The values match the entries of OutputManager's DefaultOutputOrder, which
 * sets display order, though three of these IDs are absent from that list.
 */
namespace SnagitCommonDotNet.Outputs
{
    internal class OutputIdProvider : IOutputIdProvider
    {
        public string EmailId => "25231";
        public string FtpId => "25232";
        public string ProgramId => "25233";
        public string ClipboardId => "25234";
        public string FileId => "25235";
        public string PrintId => "25239";
        public string WordId => "{0BBFE402-CCA1-4f64-9322-13B66D841049}";
        public string PowerpointId => "{25D005BF-FE63-4cce-AA25-CE952B1D9381}";
        public string ExcelId => "{54050FBB-F2AE-404b-8BFD-7EE3EC784A52}";
        public string Onenote2013Id => "{7E230376-4C82-4539-A828-CE1BB88A8F9F}";
        /// <summary>
        /// Same value as OutputManager.ScreencastOutputPluginId, which ShowOutputOptions compares
        /// plugin IDs against.
        /// </summary>
        public string ScreencastId => "{672CDBDB-0270-4eb9-83EC-216377522D21}";
        public string CamtasiaId => "{293600C7-E7B6-4f06-9329-D8522A33C7E8}";
        public string YoutubeId => "{841BFDCA-6A9A-4EBC-BC7E-194AA5DCE428}";
        public string GoogleDriveId => "{94330D48-EB33-49BB-87F1-AD8C0352C010}";
        public string EvernoteId => "{96A3DC28-0C3E-4CB3-95C7-F751ABC27F5D}";
        public string FacebookId => "{b8b1e86e-bbf8-4e45-a94e-423604c9b12c}";
        public string TwitterId => "{2485098E-1ACB-4f7c-9D6D-F207A433AC60}";
        /// <summary>
        /// Same value as OutputManager.RelayOutputPluginId.
        /// </summary>
        public string RelayId => "{094AE5CB-62E5-4845-8ED6-617D9FE893DD}";
        public string DropboxId => "{F7CA46A9-ACA5-45A6-967E-03FF5A282D01}";
    }
}
