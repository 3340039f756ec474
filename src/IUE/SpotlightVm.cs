using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Shapes;
using ObsaDex.Win32;
using SnagitCommonDotNet.IUE.Interfaces;
using SnagitCommonDotNet.Utilities;

namespace SnagitCommonDotNet.IUE
{
    /// <summary>
    /// The spotlight overlay of the tour: a borderless window over the parent window that dims
    /// everything except the area of the current step's marker. Clicks on the dimmed area, Enter
    /// and Escape are reported to the coachmark manager through the events.
    /// </summary>
    public class SpotlightVm : ISpotlightVm
    {
        private static readonly Brush DimBrush = new SolidColorBrush(Color.FromArgb(0x80, 0, 0, 0));

        private readonly List<CoachmarkSpotlightMarker> _markers = new List<CoachmarkSpotlightMarker>();
        private readonly IParentWindowWrapper _parentWindowWrapper;
        private Window _spotlight;
        private Canvas _canvas;
        private Path _dimming;
        private IntPtr _parentWindowHandle;

        public event RoutedEventHandler SpotlightClicked;
        public event RoutedEventHandler SpotlightEnterKey;
        public event RoutedEventHandler SpotlightEscapeKey;
        public event RoutedEventHandler SpotlightParentChanged;
        public event EventHandler SpotlightDeactivated;

        public SpotlightVm(IParentWindowWrapper parentWindowWrapper)
        {
            _parentWindowWrapper = parentWindowWrapper;
            if (_parentWindowWrapper != null)
            {
                _parentWindowWrapper.WindowPositionChanged += (_, _) => OnParentChanged();
            }
        }

        /// <summary>
        /// The host's root window unless another window was set.
        /// </summary>
        public IntPtr ParentWindowHandle
        {
            get => _parentWindowHandle != IntPtr.Zero ? _parentWindowHandle : _parentWindowWrapper?.Handle ?? IntPtr.Zero;
            set
            {
                _parentWindowHandle = value;
                OnParentChanged();
            }
        }

        /// <summary>
        /// A marker registered again for the same tour and step replaces the earlier one.
        /// </summary>
        public void RegisterSpotlightMarker(CoachmarkSpotlightMarker spotlightMarker)
        {
            _markers.RemoveAll(m => m.WalkthroughModeEnum == spotlightMarker.WalkthroughModeEnum &&
                                    m.StepIndex == spotlightMarker.StepIndex);
            _markers.Add(spotlightMarker);
        }

        public void SpotlightForPathStep(OnboardingEnum path, int step)
        {
            ClearSpotlight();
            var marker = _markers.FirstOrDefault(m => m.WalkthroughModeEnum == path && m.StepIndex == step);
            if (_spotlight == null || marker == null)
            {
                return;
            }

            var hole = marker.GetRect(_spotlight);
            _dimming.Data = new CombinedGeometry(GeometryCombineMode.Exclude, WholeWindow(), new RectangleGeometry(hole));
            if (marker.SpotlightAsImage)
            {
                // A target that lives in a popup is drawn into the spotlight as a picture.
                double dpi = _parentWindowWrapper?.WindowDpi ?? 96;
                var image = marker.GetPlacementTargetAsImage(new DPI(dpi, dpi));
                Canvas.SetLeft(image, hole.X);
                Canvas.SetTop(image, hole.Y);
                _canvas.Children.Add(image);
            }
        }

        public void ResizeSpotlightToParent()
        {
            if (_spotlight == null || ParentWindowHandle == IntPtr.Zero ||
                !User32.GetWindowRect(ParentWindowHandle, out var rect))
            {
                return;
            }

            var scale = VisualTreeHelper.GetDpi(_spotlight);
            _spotlight.Left = rect.Left / scale.DpiScaleX;
            _spotlight.Top = rect.Top / scale.DpiScaleY;
            _spotlight.Width = (rect.Right - rect.Left) / scale.DpiScaleX;
            _spotlight.Height = (rect.Bottom - rect.Top) / scale.DpiScaleY;
            ClearSpotlight();
        }

        /// <summary>
        /// Dims the whole window and drops any picture of an earlier step.
        /// </summary>
        public void ClearSpotlight()
        {
            if (_spotlight == null)
            {
                return;
            }
            _dimming.Data = WholeWindow();
            _canvas.Children.RemoveRange(1, _canvas.Children.Count - 1);
        }

        /// <summary>
        /// Stays hidden while the parent window is minimized or hidden, unless forced.
        /// </summary>
        public void ShowSpotlight(bool forceToShow = false)
        {
            if (!forceToShow && _parentWindowWrapper != null &&
                (_parentWindowWrapper.IsMinimized || !_parentWindowWrapper.IsVisible))
            {
                return;
            }
            EnsureSpotlight();
            ResizeSpotlightToParent();
            _spotlight.Show();
        }

        public void MakeSpotlightTopmost()
        {
            if (_spotlight != null) _spotlight.Topmost = true;
        }

        public void MakeSpotlightNotTopmost()
        {
            if (_spotlight != null) _spotlight.Topmost = false;
        }

        public void ActivateSpotlightWindow()
        {
            _spotlight?.Activate();
        }

        public void CloseSpotlight()
        {
            var spotlight = _spotlight;
            _spotlight = null;
            spotlight?.Close();
        }

        /// <summary>
        /// Null while no spotlight is shown, so a dialog owned by it then has no owner.
        /// </summary>
        public Window GetSpotlight() => _spotlight;

        /// <summary>
        /// Keeps exactly one key handler on the current window.
        /// </summary>
        public void ResetKeyDownHandler()
        {
            if (_spotlight == null)
            {
                return;
            }
            _spotlight.KeyDown -= OnSpotlightKeyDown;
            _spotlight.KeyDown += OnSpotlightKeyDown;
        }

        private void EnsureSpotlight()
        {
            if (_spotlight != null)
            {
                return;
            }
            _dimming = new Path { Fill = DimBrush };
            _canvas = new Canvas();
            _canvas.Children.Add(_dimming);
            _spotlight = new Window
            {
                WindowStyle = WindowStyle.None,
                AllowsTransparency = true,
                Background = Brushes.Transparent,
                ShowInTaskbar = false,
                ResizeMode = ResizeMode.NoResize,
                Content = _canvas
            };
            new WindowInteropHelper(_spotlight).Owner = ParentWindowHandle;
            _spotlight.MouseLeftButtonUp += (_, e) => SpotlightClicked?.Invoke(this, new RoutedEventArgs());
            _spotlight.Deactivated += (s, e) => SpotlightDeactivated?.Invoke(this, e);
            ResetKeyDownHandler();
        }

        private Geometry WholeWindow() =>
            new RectangleGeometry(new Rect(0, 0, _spotlight.Width, _spotlight.Height));

        private void OnSpotlightKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                SpotlightEnterKey?.Invoke(this, new RoutedEventArgs());
            }
            else if (e.Key == Key.Escape)
            {
                SpotlightEscapeKey?.Invoke(this, new RoutedEventArgs());
            }
        }

        private void OnParentChanged()
        {
            ResizeSpotlightToParent();
            SpotlightParentChanged?.Invoke(this, new RoutedEventArgs());
        }
    }
}
