// Stands in for the host's application set-up (it runs the capture application); the WPF set-up
// calls do nothing here.
using SnagitCommonDotNet.Utilities;

namespace Example.Host
{
    public class DotNetAppUtilsHost : IDotNetAppUtils
    {
        public ApplicationType ApplicationType() => SnagitCommonDotNet.Utilities.ApplicationType.Capture;
        public void EnsureApplication() { }
        public void SetUICulture(string languageCode) { }
        public void LoadThemes(int themeNum) { }
        public void InitializeColorPicker(ColorPickerMode defaultMode) { }
        public void ReloadColorPickerMyColors() { }
    }
}
