using SnagitCommonDotNet.Utilities;
using static ObsaDex.DependencyInjection.Dependency;

namespace SnagitCommonDotNet.Updater
{
    /// <summary>
    /// Asks the host's process controller about the state of the running app.
    /// </summary>
    public class UpdaterUtils : IUpdaterUtils
    {
        private ISnagitProcessController Controller => DependencyContainer.Resolve<ISnagitProcessController>();

        public bool CanCloseSnagit() => Controller.CanCloseSnagit();

        /// <summary>
        /// Messages wait until the capture or editor UI is on screen.
        /// </summary>
        public bool CanShowUpdaterMessages() => IsCaptureUIVisible() || IsEditorUIVisible();

        public void CloseSnagit() => Controller.CloseSnagit();

        public bool IsCaptureUIVisible() => Controller.IsCaptureUIVisible();

        public bool IsEditorUIVisible() => Controller.IsEditorUIVisible();
    }
}
