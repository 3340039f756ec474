using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls.Primitives;
using SnagitCommonDotNet.IUE.Coachmarks;
using SnagitCommonDotNet.IUE.Interfaces;
using SnagitCommonDotNet.Utilities;
using static ObsaDex.DependencyInjection.Dependency;

namespace SnagitCommonDotNet.IUE
{
    public partial class CoachmarkPopup
    {
        /// <summary>
        /// Each flag turns true the first time its dependency property changes. Change callbacks
        /// run only when the value differs from the old one, so setting a property to its default
        /// (Default, int.MinValue or null) never sets the flag, and the popup then never registers.
        /// </summary>
        private bool _isWalkthroughModeSet;
        private bool _isStepIndexSet;
        private bool _isStepTitleTextSet;
        private bool _isStepBodyTextSet;
        private ICoachmarkManager _coachmarkManager;

        /// <summary>
        /// This event will call UIMessageProcessor to 
        /// make all pending UI actions resolved before
        /// building a screenshot of the target UI component.
        /// So make sure every time you have a UI action before
        /// that you need to hide components for capturing a
        /// screenshot, call this function to make sure that
        /// screenshot is built correctly.
        /// </summary>
        public event EventHandler PrepareForOpenEventHandler;
        public event EventHandler PrepareForNextStepEventHandler;
        public event EventHandler PrepareForExitEventHandler;

        public CoachmarkPopup()
        {
            InitializeComponent();

            _coachmarkManager = DependencyContainer.Resolve<ICoachmarkManager>();
            Closed += CoachmarkPopup_Closed;

            // The alignment is forced here, at each open and, while open, after any SystemParameters
            // change, so a later settings change cannot leave it on. The field is static, so every
            // menu and popup in the process that reads MenuDropAlignment is affected, not just
            // coachmarks. The static event is followed only while open, so that it does not keep
            // closed popups alive.
            AlwaysAlignRightHanded();
            Opened += (_, _) =>
            {
                AlwaysAlignRightHanded();
                SystemParameters.StaticPropertyChanged += SystemParametersOnStaticPropertyChanged;
            };
        }

        /// <summary>
        /// For IUE Coachmarks to always align right handed.
        /// Even if operating system's ease of access setting "Align controls right-handed. 
        /// Align scroll bars to the left edge of the scroll area, and align menus to the right edge 
        /// of the window or menu that opens them." is set to true, we want to overwrite that value back to false.
        /// The ordering of the Corners of the Coachmarks matters, so to avoid repositioning tasks and code, enforcing right handed.
        /// https://learn.microsoft.com/en-us/dotnet/desktop/wpf/advanced/layout?view=netframeworkdesktop-4.8#write-rtl-aware-code
        /// https://learn.microsoft.com/en-us/windows/apps/design/globalizing/RightToLeft
        /// </summary>
        private void SystemParametersOnStaticPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            AlwaysAlignRightHanded();
        }

        private void AlwaysAlignRightHanded()
        {
            if (SystemParameters.MenuDropAlignment)
            {
                // The field is looked up by its private name. If it is absent, ?. skips the write
                // and the system value stays in effect.
                FieldInfo menuDropAlignField = typeof(SystemParameters).GetField("_menuDropAlignment", BindingFlags.NonPublic | BindingFlags.Static);
                menuDropAlignField?.SetValue(null, false);
            }
        }

        private void CoachmarkPopup_Closed(object sender, EventArgs e)
        {
            SystemParameters.StaticPropertyChanged -= SystemParametersOnStaticPropertyChanged;
            // DataContext must be a CoachmarkVm. Any other object makes the cast throw, and null
            // fails on IsLastStep. Closing the last step's popup ends the workflow; other steps
            // close without exiting.
            var vm = (CoachmarkVm)DataContext;
            if (vm.IsLastStep)
            {
                _coachmarkManager.ExitWorkflow(false);
            }
        }

        public static readonly DependencyProperty WalkthroughModeEnumProperty =
            DependencyProperty.Register(nameof(WalkthroughModeEnum), typeof(OnboardingEnum),
                typeof(CoachmarkPopup), new PropertyMetadata(OnboardingEnum.Default,
                    OnWalkthroughModePropertyChanged));

        /// <summary>
        /// To indicate which type of walkthrough this coachmark belongs to.
        /// </summary>
        public OnboardingEnum WalkthroughModeEnum
        {
            get => (OnboardingEnum) GetValue(WalkthroughModeEnumProperty);
            set => SetValue(WalkthroughModeEnumProperty, value);
        }

        private static void OnWalkthroughModePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((CoachmarkPopup) d)._isWalkthroughModeSet = true;
            ((CoachmarkPopup) d).CheckAllPropertiesSet();
        }

        /// <summary>
        /// int.MinValue means "not set", so StepIndex must be given another value for the popup to
        /// register.
        /// </summary>
        public static readonly DependencyProperty StepIndexPoperty =
            DependencyProperty.Register(nameof(StepIndex), typeof(int),
                typeof(CoachmarkPopup), new PropertyMetadata(int.MinValue,
                    OnStepIndexPopertyChanged));

        /// <summary>
        /// To indicate which step this coachmark belongs to.
        /// </summary>
        public int StepIndex
        {
            get => (int) GetValue(StepIndexPoperty);
            set => SetValue(StepIndexPoperty, value);
        }

        private static void OnStepIndexPopertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((CoachmarkPopup) d)._isStepIndexSet = true;
            ((CoachmarkPopup) d).CheckAllPropertiesSet();
        }

        public static readonly DependencyProperty StepTitleTextProperty =
            DependencyProperty.Register(nameof(StepTitleText), typeof(string), typeof(CoachmarkPopup),
                new PropertyMetadata(OnStepTitleTextPropertyChanged));

        /// <summary>
        /// To show the step tutorial title.
        /// </summary>
        public string StepTitleText
        {
            get => (string) GetValue(StepTitleTextProperty);
            set => SetValue(StepTitleTextProperty, value);
        }

        private static void OnStepTitleTextPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((CoachmarkPopup) d)._isStepTitleTextSet = true;
            ((CoachmarkPopup) d).CheckAllPropertiesSet();
        }

        public static readonly DependencyProperty StepBodyTextProperty =
            DependencyProperty.Register(nameof(StepBodyText), typeof(string), typeof(CoachmarkPopup),
                new PropertyMetadata(OnStepBodyTextPropertyChanged));

        /// <summary>
        /// To show the step tutorial detailed information.
        /// </summary>
        public string StepBodyText
        {
            get => (string) GetValue(StepBodyTextProperty);
            set => SetValue(StepBodyTextProperty, value);
        }

        private static void OnStepBodyTextPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((CoachmarkPopup) (d))._isStepBodyTextSet = true;
            ((CoachmarkPopup) d).CheckAllPropertiesSet();
        }

        private void CheckAllPropertiesSet()
        {
            if (_isWalkthroughModeSet && _isStepIndexSet && _isStepTitleTextSet && _isStepBodyTextSet)
            {
                // Once all four flags are true, every later property change calls this again, so
                // one popup may be registered more than once.
                _coachmarkManager?.RegisterCoachMark(this);
            }
        }

        public void PrepareToOpenCurrentStep()
        {
            PrepareForOpenEventHandler?.Invoke(this, EventArgs.Empty);
            // Handlers run first, then pending UI messages are pumped, so their changes are
            // applied before the caller captures a screenshot or opens the step.
            UIMessageProcessor.ProcessUIMessages(200);
        }

        public void PrepareForNextStep()
        {
            PrepareForNextStepEventHandler?.Invoke(this, EventArgs.Empty);
            UIMessageProcessor.ProcessUIMessages(200);
        }

        /// <summary>
        /// A new function to close the pop window instead of calling IsOpen=false directly
        /// and another notify IUE that the popup will be Closed.
        /// </summary>
        public void PrepareForExit()
        {
            PrepareForExitEventHandler?.Invoke(this, EventArgs.Empty);
            UIMessageProcessor.ProcessUIMessages(200);
        }

        public new void Close()
        {
            // Setting IsOpen to false raises Closed, so closing the last step through here also
            // exits the workflow.
            IsOpen = false;
        }

        private void CoachmarkPopup_OnOpened(object sender, EventArgs e)
        {
            // Unsubscribing means offsets and the arrow position are computed on the first open
            // only. Later size changes of the child or target are not reflected.
            Opened -= CoachmarkPopup_OnOpened;
            // Set the arrow in the relative position.
            var pointDistance = PopupBackgroundRectangle.Margin.Left * 2;
            // we would like to decide the placement mode using Right and Left, so that it works for Right-To-Left (RTL) and Left-To-Right (LTR) languages.
            // The placement modes Bottom and Top adhere to LTR and RTL standards of the OS.
            switch (Placement)
            {                
                // Right-Left used to be in the rendering return up till Asian Languages, 
                // At which point these modes should also be taken into account for the center.
                case PlacementMode.Center:
                case PlacementMode.Right:
                case PlacementMode.Left:
                    // the iue popup's popup targets popup if so this is just an icon we want to ignore -- incorrect menu height.
                    if (PlacementTarget.GetType() != typeof(Popup))
                    {
                        // This centres the popup vertically on the target: child 120 high and
                        // target 40 high give -(60 - 20) = -40. It is skipped when the target is a
                        // Popup. PlacementTarget must not be null.
                        VerticalOffset = -(((FrameworkElement)Child).ActualHeight / 2 - ((FrameworkElement)PlacementTarget).ActualHeight / 2);
                    }
                    // The arrow sits at the child's mid-height minus the inset: 120 / 2 - 16 = 44.
                    PopupBackgroundRectangle.PointDistance = (((FrameworkElement)Child).ActualHeight / 2) - pointDistance;
                    return;
                case PlacementMode.Bottom:
                case PlacementMode.Top:
                    // the iue popup's popup targets popup if so this is just an icon we want to ignore -- incorrect menu height.
                    if (PlacementTarget.GetType() != typeof(Popup))
                    {
                       // The same centring is applied along the width for Top and Bottom
                       // placement.
                       HorizontalOffset = -(((FrameworkElement)Child).ActualWidth / 2 - ((FrameworkElement)PlacementTarget).ActualWidth / 2);
                    }
                    PopupBackgroundRectangle.PointDistance = (((FrameworkElement)Child).ActualWidth / 2) - pointDistance;
                    return;
                // Other placement modes keep their offsets and the default arrow distance.
                default:
                    return;
            }
        }
    }
}
