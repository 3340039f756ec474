// Stands in for the native host's application setup: it says which process this is (capture by
// default) and keeps the culture and theme it is given.
using SnagitCommonDotNet.Utilities;

namespace Example.Host
{
    public class DotNetAppUtilsHost : IDotNetAppUtils
    {
        public ApplicationType Type { get; set; } = SnagitCommonDotNet.Utilities.ApplicationType.Capture;
        public string Culture { get; private set; }
        public int Theme { get; private set; }

        public void EnsureApplication() { }
        public void SetUICulture(string languageCode) => Culture = languageCode;
        public void LoadThemes(int themeNum) => Theme = themeNum;
        public void InitializeColorPicker(ColorPickerMode defaultMode) { }
        public void ReloadColorPickerMyColors() { }
        public ApplicationType ApplicationType() => Type;
    }
}
