// Stands in for the native host's application setup: it says which process this is (capture by
// default).
using SnagitCommonDotNet.Utilities;

namespace Example.Host
{
    public class DotNetAppUtilsHost : IDotNetAppUtils
    {
        public ApplicationType Type { get; set; } = SnagitCommonDotNet.Utilities.ApplicationType.Capture;

        public void EnsureApplication() { }
        public void SetUICulture(string languageCode) { }
        public void LoadThemes(int themeNum) { }
        public void InitializeColorPicker(ColorPickerMode defaultMode) { }
        public void ReloadColorPickerMyColors() { }
        public ApplicationType ApplicationType() => Type;
    }
}
