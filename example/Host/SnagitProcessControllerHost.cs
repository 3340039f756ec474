// Stands in for the native host's process controller: the app state the updater asks about, kept
// in properties; CloseSnagit only prints that it was asked.
using SnagitCommonDotNet.Utilities;

namespace Example.Host
{
    public class SnagitProcessControllerHost : ISnagitProcessController
    {
        public bool CanClose { get; set; } = true;
        public bool CaptureUIVisible { get; set; } = true;
        public bool EditorUIVisible { get; set; }

        public void CloseSnagit() => System.Console.WriteLine("host: close requested");
        public bool CanCloseSnagit() => CanClose;
        public bool IsEditorUIVisible() => EditorUIVisible;
        public bool IsCaptureUIVisible() => CaptureUIVisible;
    }
}
