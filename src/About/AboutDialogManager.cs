using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace SnagitCommonDotNet.About
{
    public class DotNetAboutDialog : IAboutDialog
    {
        public void CreateAboutDialog(IAboutDialogController controller)
        {
            AboutDialogViewModel avm = AboutDialogViewModel.Instance();
            avm.Controller = controller;
            avm.VersionDisplay = controller.GetVersionString();
            avm.CopyrightDisplay = controller.GetCopyrightString();
        }

        public void ShowAboutDialog()
        {
            // Opens the dialog with no owner window.
            AboutDialogManager.ShowAboutDialog((Window)null);
        }
    }

    public static class AboutDialogManager
    {
        public static void ShowAboutDialog(IntPtr parentHandle)
        {
            var about = new AboutDialog();

            // To set the owner, we need to use a WindowInteropHelper.
            var helper = new WindowInteropHelper(about)
            {
                Owner = parentHandle,
            };

            ShowAboutWindowImpl(about);
        }

        public static void ShowAboutDialog([SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
                                           Window parent)
        {
            ShowAboutWindowImpl(new AboutDialog { Owner = parent });
        }

        private static void ShowAboutWindowImpl(Window window)
        {
            // Controller must already be set by CreateAboutDialog, because
            // UpdateLicenseInformation calls it straight away.
            UpdateLicenseInformation(AboutDialogViewModel.Instance());

            window.DataContext = AboutDialogViewModel.Instance();
            window.ShowDialog();
        }

        private static void UpdateLicenseInformation(AboutDialogViewModel vm)
        {
            IAboutDialogController controller = vm.Controller;

            vm.LicenseType = controller.GetLicenseType();

            Uri uri;
            // Academic licenses get organization text and the academic logo and leave ProgramName
            // unchanged; all other licenses pick the program name in the order beta, then eval,
            // then the default.
            if (vm.LicenseType == LicenseType.LicenseAcedemic)
            {
                vm.OrganizationDisplay = controller.GetOrganizationString();
                uri = new Uri("pack://application:,,,/SnagitCommonDotNetRes;component/Images/SnagItAboutLogo_academic.png");
            }
            else
            {
                if (controller.IsBetaMode())
                {
                    vm.ProgramName = SnagitCommonDotNetRes.Resources.AboutBetaVersion;
                }
                else if (vm.LicenseType == LicenseType.LicenseEval)
                {
                    vm.ProgramName = SnagitCommonDotNetRes.Resources.AboutUnregisterdVersion;
                }
                else
                {
                    vm.ProgramName = SnagitCommonDotNetRes.Resources.AboutSnagit;
                }

                uri = new Uri("pack://application:,,,/SnagitCommonDotNetRes;component/Images/SnagItAboutLogo.png");
            }

            // Checked last, so this logo replaces whichever logo the license branch chose.
            if (controller.IsDranetroMode())
            {
                uri = new Uri("pack://application:,,,/SnagitCommonDotNetRes;component/Images/SnagItAboutLogo_Dranetro.png");
            }

            var imageSource = new BitmapImage();
            // UriSource is set between BeginInit and EndInit so the bitmap loads from it when
            // initialization ends.
            imageSource.BeginInit();
            imageSource.UriSource = uri;
            imageSource.EndInit();

            vm.LogoSource = imageSource;
        }
    }
}
