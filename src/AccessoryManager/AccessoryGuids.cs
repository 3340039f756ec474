/*
 * Holds fixed accessory identifier strings: six short numeric strings declared const and thirteen
 * brace-wrapped GUID strings declared as static fields. Const values are baked into any code that
 * references them, so a change needs that code rebuilt. The static fields are read at run time and
 * can be reassigned.
 */
namespace AccessoryManager
{
    public static class AccessoryGuids
    {
        public const string EmailGuid = "25231";
        public const string FtpGuid = "25232";
        public const string ProgramGuid = "25233";
        public const string ClipboardGuid = "25234";
        public const string FileGuid = "25235";
        public const string PrintGuid = "25239";

        public static string WordGuid = "{0BBFE402-CCA1-4F64-9322-13B66D841049}";
        public static string PowerpointGuid = "{25D005BF-FE63-4CCE-AA25-CE952B1D9381}";
        public static string ExcelGuid = "{54050FBB-F2AE-404B-8BFD-7EE3EC784A52}";
        public static string Onenote2013Guid = "{7E230376-4C82-4539-A828-CE1BB88A8F9F}";
        public static string ScreencastGuid = "{672CDBDB-0270-4EB9-83EC-216377522D21}";
        public static string CamtasiaGuid = "{293600C7-E7B6-4F06-9329-D8522A33C7E8}";
        public static string YoutubeGuid = "{841BFDCA-6A9A-4EBC-BC7E-194AA5DCE428}";
        public static string GoogleDriveGuid = "{94330D48-EB33-49BB-87F1-AD8C0352C010}";
        public static string EvernoteGuid = "{96A3DC28-0C3E-4CB3-95C7-F751ABC27F5D}";
        public static string FacebookGuid = "{B8B1E86E-BBF8-4E45-A94E-423604C9B12C}";
        public static string TwitterGuid = "{2485098E-1ACB-4F7C-9D6D-F207A433AC60}";
        public static string RelayGuid = "{094AE5CB-62E5-4845-8ED6-617D9FE893DD}";
        public static string DropboxGuid = "{F7CA46A9-ACA5-45A6-967E-03FF5A282D01}";
    }
}
