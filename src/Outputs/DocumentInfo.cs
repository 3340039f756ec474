/*
 * Plain settable record describing one document: its path, pixel dimensions, file size, media
 * kind, duration in seconds, an IntPtr thumbnail handle, a name, and whether its file should be
 * cleaned up.
 */
using System;
using System.Windows;

namespace SnagitCommonDotNet.Outputs
{
    public class DocumentInfo
    {
        public string FilePath { get; set; }
        public Size Dimensions { get; set; }
        public double FileSize { get; set; }
        public bool IsAnimatedGif { get; set; }
        public bool IsImage { get; set; }
        public bool IsVideo { get; set; }
        public int DurationInSeconds { get; set; }
        public bool ShouldCleanupFile { get; set; }
        public IntPtr ThumbnailHandle { get; set; }
        public string DocumentName { get; set; }
    }
}
