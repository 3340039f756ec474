/*
 * View model behind the About dialog; each display property raises change notification through
 * SetProperty, so a bound view updates when the controller assigns values. One shared object is
 * handed out by Instance, so what the controller fills is what the dialog binds to.
 */
using System.Windows.Media;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.About
{
    /// <summary>
    /// The single view model of the About dialog; the host's controller fills it.
    /// </summary>
    public class AboutDialogViewModel : ViewModelBase
    {
        private static AboutDialogViewModel _instance;

        private string _programName;
        private string _versionDisplay;
        private string _copyrightDisplay;
        private string _organizationDisplay;
        private LicenseType _licenseType;
        private ImageSource _logoSource;

        /// <summary>
        /// Created on the first call; every later call returns the same object.
        /// </summary>
        public static AboutDialogViewModel Instance() => _instance ??= new AboutDialogViewModel();

        /// <summary>
        /// Controller is a plain property that raises no change notification, unlike the display
        /// properties below.
        /// </summary>
        public IAboutDialogController Controller { get; set; }

        public string ProgramName
        {
            get => _programName;
            set => SetProperty(ref _programName, value);
        }

        public string VersionDisplay
        {
            get => _versionDisplay;
            set => SetProperty(ref _versionDisplay, value);
        }

        public string CopyrightDisplay
        {
            get => _copyrightDisplay;
            set => SetProperty(ref _copyrightDisplay, value);
        }

        public string OrganizationDisplay
        {
            get => _organizationDisplay;
            set => SetProperty(ref _organizationDisplay, value);
        }

        /// <summary>
        /// The dialog's licence type; it is set and notified like the other display values.
        /// </summary>
        public LicenseType LicenseType
        {
            get => _licenseType;
            set => SetProperty(ref _licenseType, value);
        }

        public ImageSource LogoSource
        {
            get => _logoSource;
            set => SetProperty(ref _logoSource, value);
        }
    }
}
