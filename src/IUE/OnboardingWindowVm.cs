/*
 * Drives the welcome dialog from which a walkthrough is chosen. ShowWindow records that the
 * welcome started, builds an OnboardingWindow bound to this view model and shows it modally, owned
 * by the spotlight window in the editor or by the parent window handle otherwise. While the dialog
 * is open, StartTourCommand passes the chosen mode to StartTour, which closes the dialog and
 * starts that workflow. ShowWindow then clears its window reference.
 */
using System;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using SnagitCommonDotNet.IUE.Interfaces;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities;
using WPFCommonViewModel.ViewModel;
using WPFCommonViewModel.Command;
using WPFCommonControls.ExtensionMethods;

namespace SnagitCommonDotNet.IUE
{
    public class OnboardingWindowVm : ViewModelBase, IOnboardingWindowVm
    {
        private const string BASE_URI = "pack://application:,,,/";
        private const string ASSET_PATH = "SnagitCommonDotNetRes;component/Images";

        private readonly ICoachmarkManager _manager;
        private readonly IRegistryConfig _registry;
        private ISpotlightVm _spotlight;
        private readonly IDotNetAppUtils _utils;
        IParentWindowWrapper _parentWindowWrapper;
        /// <summary>
        /// Non-null only while ShowWindow's modal dialog is running, so StartTour must only be
        /// called during that time.
        /// </summary>
        private System.Windows.Window _onboardingWindow;
        
        /// <summary>
        /// Each read of these getters builds a new BitmapImage from an application pack URI.
        /// </summary>
        public ImageSource ScreenshotsPathPngImageSource =>
            new BitmapImage(
                new Uri("pack://application:,,,/SnagitCommonDotNetRes;component/Images/welcomeIllustration-Image.png"));
        
        public ImageSource TemplatePathPngImageSource =>
            new BitmapImage(
                new Uri("pack://application:,,,/SnagitCommonDotNetRes;component/Images/welcomeIllustration-Template.png"));
        
        public ImageSource VideoPathPngImageSource =>
          new BitmapImage(
              new Uri("pack://application:,,,/SnagitCommonDotNetRes;component/Images/welcomeIllustration-Video.png"));
        

        public ICommand StartTourCommand { get; }

        public OnboardingWindowVm(ICoachmarkManager manager, IRegistryConfig registry, ISpotlightVm spotlight, IDotNetAppUtils utils, IParentWindowWrapper parentWindowWrapper)
        {
            _manager = manager;
            _registry = registry;
            _spotlight = spotlight;
            _utils = utils;
            _parentWindowWrapper = parentWindowWrapper;

            StartTourCommand = new RelayCommand<OnboardingEnum>(StartTour);
        }
        
        public void ShowWindow() 
        { 

            _manager?.StartOtherAppIfNotRunning();
            _registry.SetValue(BoolItem.OnboardingWelcomeStarted, true);
            _onboardingWindow = new OnboardingWindow(this);
            // If _utils is null, the comparison is false and the parent-window branch is taken.
            if( _utils?.ApplicationType() == ApplicationType.Editor )
            {
                _spotlight.ShowSpotlight(false);
                _onboardingWindow.ShowDialog(_spotlight.GetSpotlight());
            }
            else
            {
                _onboardingWindow.ShowDialog(_parentWindowWrapper.Handle);
            }            
            _onboardingWindow = null;
        }

        public void StartTour(OnboardingEnum walkthroughMode)
        {
            // The workflow starts before ShowDialog returns to ShowWindow.
            _onboardingWindow.Close();
            _manager.StartWorkflow(walkthroughMode, WorkflowStartedFrom.WelcomeWindow);
        }
    }
}
