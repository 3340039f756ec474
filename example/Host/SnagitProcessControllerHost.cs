// Stands in for the native host's process controller: the app state the updater asks about, kept
// in properties; CloseSnagit only records that it was asked.
using SnagitCommonDotNet.Utilities;

namespace Example.Host
{
    public class SnagitProcessControllerHost : ISnagitProcessController
    {
        public bool CanClose { get; set; } = true;
        public bool CaptureUIVisible { get; set; } = true;
        public bool EditorUIVisible { get; set; }
        public bool CloseRequested { get; private set; }

        public void CloseSnagit() => CloseRequested = true;
        public bool CanCloseSnagit() => CanClose;
        public bool IsEditorUIVisible() => EditorUIVisible;
        public bool IsCaptureUIVisible() => CaptureUIVisible;
    }
}
