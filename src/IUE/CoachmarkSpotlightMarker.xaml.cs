using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using SnagitCommonDotNet.IUE.Interfaces;
using SnagitCommonDotNet.Utilities;
using static ObsaDex.DependencyInjection.Dependency;

namespace SnagitCommonDotNet.IUE
{
    public partial class CoachmarkSpotlightMarker
    {
        private ISpotlightVm _spotlightVm;

        public static readonly DependencyProperty WalkthroughModeEnumProperty =
            DependencyProperty.Register(nameof(WalkthroughModeEnum), typeof(OnboardingEnum),
                typeof(CoachmarkSpotlightMarker),
                new PropertyMetadata(OnboardingEnum.Default));

        /// <summary>
        /// To indicate which type of walkthrough this coachmark spotlight marker belongs to.
        /// </summary>
        public OnboardingEnum WalkthroughModeEnum
        {
            get => (OnboardingEnum) GetValue(WalkthroughModeEnumProperty);
            set => SetValue(WalkthroughModeEnumProperty, value);
        }

        public static readonly DependencyProperty StepIndexProperty =
            DependencyProperty.Register(nameof(StepIndex), typeof(int),
                typeof(CoachmarkSpotlightMarker), new PropertyMetadata(int.MinValue));

        /// <summary>
        /// To indicate which step this coachmark spotlight marker belongs to.
        /// </summary>
        public int StepIndex
        {
            get => (int) GetValue(StepIndexProperty);
            set => SetValue(StepIndexProperty, value);
        }

        public static readonly DependencyProperty PlacementTargetProperty =
            DependencyProperty.Register(nameof(PlacementTarget), typeof(UIElement),
                typeof(CoachmarkSpotlightMarker), new PropertyMetadata());

        /// <summary>
        /// In case the spotlight marker is not in the Popup tree but its
        /// position needs to be calculated according to one of its parent UIElement.
        /// We need to manually set its PlacementTarget in order to locate itself
        /// on the screenshot.
        /// </summary>
        public UIElement PlacementTarget
        {
            get => (UIElement)GetValue(PlacementTargetProperty);
            set => SetValue(PlacementTargetProperty, value);
        }

        public static readonly DependencyProperty SpotlightAsImageProperty =
            DependencyProperty.Register(nameof(SpotlightAsImage), typeof(bool),
                typeof(CoachmarkSpotlightMarker), new PropertyMetadata(false));

        public bool SpotlightAsImage
        {
            get => (bool) GetValue(SpotlightAsImageProperty);
            set => SetValue(SpotlightAsImageProperty, value);
        }

        /// <summary>
        /// This is the fallback rect when there is no window or target. Otherwise, when it is not
        /// all zeros and image mode is off, it gives an offset and size relative to the target.
        /// </summary>
        public Rect CustomRect { get; set; }

        public CoachmarkSpotlightMarker()
        {
            InitializeComponent();

            _spotlightVm = DependencyContainer.Resolve<ISpotlightVm>();
        }

        /// <summary>
        /// Loaded can fire again when the control re-enters the visual tree, so registration may
        /// repeat.
        /// </summary>
        private void SpotlightMarkerLoaded(object sender, RoutedEventArgs e)
        {
            _spotlightVm.RegisterSpotlightMarker(this);
        }

        /// <summary>
        /// Returns the marker's area in spotlightWindow coordinates, grown by Margin minus Padding
        /// and clipped to the window.
        /// </summary>
        public Rect GetRect(Window spotlightWindow)
        {
            if (spotlightWindow == null || PlacementTarget == null)
            {
                return CustomRect;
            }

            FrameworkElement placementTargetElement;
            if (PlacementTarget is Popup popup)
            {
                // In image mode the rect is measured from the element the popup is placed against;
                // otherwise it is measured from the popup's own content.
                if (SpotlightAsImage)
                {
                    placementTargetElement = popup.PlacementTarget as FrameworkElement;
                }
                else
                {
                    placementTargetElement = popup.Child as FrameworkElement;
                }
            }
            else
            {
                placementTargetElement = PlacementTarget as FrameworkElement;
            }

            if (placementTargetElement == null)
            {
                return CustomRect;
            }

            var windowPosition = placementTargetElement.TranslatePoint(new Point(0, 0), spotlightWindow);

            Rect rect;

            // Image mode requires PlacementTarget to be a Popup, because the casts below give null
            // otherwise.
            if (SpotlightAsImage)
            {
                double horizontalNudge = 0;
                switch (HorizontalAlignment)
                {
                    case HorizontalAlignment.Right:
                        // This aligns the content's right edge with the target's: a target 200
                        // wide and content 80 wide give a nudge of 120.
                        horizontalNudge = placementTargetElement.ActualWidth - (PlacementTarget as Popup).Child.DesiredSize.Width;
                        break;
                }

                // Moves the rect below the target, then back by Padding.
                windowPosition.Offset(
                    horizontalNudge - Padding.Left,
                    placementTargetElement.ActualHeight - Padding.Top);

                rect = new Rect(windowPosition.X, windowPosition.Y,
                    (PlacementTarget as Popup).Child.DesiredSize.Width, (PlacementTarget as Popup).Child.DesiredSize.Height);
            }
            else
            {
                if (CustomRect != new Rect(0, 0, 0, 0))
                {
                    rect = new Rect(windowPosition.X + CustomRect.X, windowPosition.Y + CustomRect.Y, CustomRect.Width,
                        CustomRect.Height);
                }
                else
                {
                    rect = new Rect(windowPosition.X, windowPosition.Y,
                        placementTargetElement.ActualWidth, placementTargetElement.ActualHeight);
                }
            }

            // Adjust our rectangle -- first add margin (increaes size) and then remove the padding from it (decrease size)
            rect.Inflate(Margin.Left - Padding.Left, Margin.Top - Padding.Top);

            // If the tooltip or coachmark is at the edge of the spotlight window we are clipping it, so that
            // whole function would be useless.
            var topLeft = new Point(Math.Max(0, rect.TopLeft.X), Math.Max(0, rect.TopLeft.Y));
            // The inflate above adds Margin minus Padding per side (margin 10 and padding 4 widen
            // the rect by 12 in total), using only the Left and Top values. The clamp uses the
            // window's Width and Height, not its actual size.
            var bottomRight = new Point(Math.Min(spotlightWindow.Width, rect.BottomRight.X),
                Math.Min(spotlightWindow.Height, rect.BottomRight.Y));

            return new Rect(topLeft, bottomRight);
        }

        /// <summary>
        /// This renders the popup's content when the target is a Popup, else the target itself.
        /// DesiredSize stays zero until that element has been measured.
        /// </summary>
        public Image GetPlacementTargetAsImage(DPI dpi)
        {
            FrameworkElement placementTargetElement;
            if (PlacementTarget is Popup popup)
            {
                placementTargetElement = popup.Child as FrameworkElement;
            }
            else
            {
                placementTargetElement = PlacementTarget as FrameworkElement;
            }
            
            var bitmap = UtilityMethods.RenderAsBitmapWithoutDisplaying(placementTargetElement, dpi);
            return new Image
            {
                Width = placementTargetElement.DesiredSize.Width,
                Height = placementTargetElement.DesiredSize.Height,
                Source = bitmap
            };
        }
    }
}
