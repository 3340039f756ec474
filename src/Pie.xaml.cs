/*
 * Draws a pie-chart sector for a fraction between 0 and 1, as a path geometry placed on a named
 * Path element in the control's markup. Setting Value triggers redrawing through its coercion
 * callback. Loading and resizing also trigger a redraw, since the geometry is built from the
 * control's actual size. The other properties expose brushes and a margin for the markup to bind
 * to, and do not affect the geometry.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace SnagitCommonDotNet
{
  public partial class Pie : UserControl
  {
    public static readonly DependencyProperty BgOpacityProperty = DependencyProperty.Register("BgOpacity", typeof(double), typeof(Pie), new PropertyMetadata(1.0));
    public double BgOpacity
    {
      get { return (double)GetValue(BgOpacityProperty); }
      set { SetValue(BgOpacityProperty, value); }
    }

    public static readonly DependencyProperty BgBrushProperty = DependencyProperty.Register("BgBrush", typeof(Brush), typeof(Pie), new PropertyMetadata(Brushes.Gainsboro));
    public Brush BgBrush
    {
      get { return (Brush)GetValue(BgBrushProperty); }
      set { SetValue(BgBrushProperty, value); }
    }

		/// <summary>
		/// Set-only and not a dependency property, so it cannot be bound or styled; it writes
		/// straight to the label's Foreground.
		/// </summary>
		public Brush FontBrush
		{
			set { lblValue.Foreground = value;}
		}

		public static readonly DependencyProperty HoleBrushProperty = DependencyProperty.Register("HoleBrush", typeof(Brush), typeof(Pie), new PropertyMetadata(Brushes.White));
    public Brush HoleBrush
    {
      get { return (Brush)GetValue(HoleBrushProperty); }
      set { SetValue(HoleBrushProperty, value); }
    }

    public static readonly DependencyProperty HoleMarginProperty = DependencyProperty.Register("HoleMargin", typeof(Thickness), typeof(Pie), new PropertyMetadata(new Thickness(6)));
    public Thickness HoleMargin
    {
      get { return (Thickness)GetValue(HoleMarginProperty); }
      set { SetValue(HoleMarginProperty, value); }
    }

    public static readonly DependencyProperty FgBrushProperty = DependencyProperty.Register("FgBrush", typeof(Brush), typeof(Pie), new PropertyMetadata((new BrushConverter().ConvertFrom("#FF005A8C")) as Brush));
    public Brush FgBrush
    {
      get { return (Brush)GetValue(FgBrushProperty); }
      set { SetValue(FgBrushProperty, value); }
    }

		/// <summary>
		/// The property has no change callback, so drawing is driven by the coercion callback,
		/// which runs on every set.
		/// </summary>
		public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(double), typeof(Pie), new FrameworkPropertyMetadata(0.0, null, CoerceValue ));
		public double Value
		{
			get { return (double)GetValue( ValueProperty ); }
			set { SetValue( ValueProperty, value ); }
		}

		/// <summary>
		/// Returns the value unchanged, so values outside 0 to 1 are not clamped.
		/// </summary>
		private static object CoerceValue(DependencyObject d, object value)
		{
			Pie pie = (Pie)d;
			double valueAsDouble = (double)value;

      // Redraw directly on coercion so the pie updates immediately.
      pie.drawSector(valueAsDouble);

			return valueAsDouble;
		}
		
		public Pie()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Before load, ActualWidth and ActualHeight can still be zero, so this draw uses the
		/// laid-out size.
		/// </summary>
		private void UserControl_Loaded_1(object sender, RoutedEventArgs e)
		{
			drawSector(Value);
		}

    /// <summary>
    /// Builds the wedge as one closed figure: centre, up to the top, clockwise along the rim, then
    /// back to the centre.
    /// </summary>
    private void drawSector(double value)
    {
      // clear the pie
      path.SetValue(Path.DataProperty, null);


      PathGeometry pathGeometry = new PathGeometry();
			PathFigure pathFigure = new PathFigure();

			// Zero leaves the path data cleared, so nothing is drawn.
			if (value == 0)
			{
				return;
			}

      double height =  ActualHeight;
			double width = ActualWidth;
			// Both the radius and the centre come from the height; the right-hand arc ends at the
			// full width, so the pie is only round when the control is square.
			double centerPoint = height / 2;
			// Subtracting 90 degrees starts the sweep at the top; for example, 0.5 gives 90
			// degrees, whose end point is the bottom centre.
			double angle = (360 * value) - 90;
			double cx = centerPoint;
			double cy = centerPoint;

      // At 1 the end angle would be 270 degrees, which is the top point where the sweep started;
      // moving it to 271 degrees gives the final arc a distinct end point.
      if (value == 1)
        angle = angle + 1; // move the ending angle one step further to close the circle

      double yEndPoint, xEndPoint;

      // Multiplying by 0.0174 converts degrees to radians approximately.
      xEndPoint = cx + centerPoint * Math.Cos(angle * (.0174));
      yEndPoint = cy + centerPoint * Math.Sin(angle * (.0174));

      pathFigure.StartPoint = new Point(centerPoint, centerPoint);

      //2 paths - Line segment
      var pathLineSegment = new LineSegment { Point = new Point(centerPoint, 0) };  //segment 1 top up
      pathFigure.Segments.Add(pathLineSegment);

      //3 paths - Arc Segment
      {
        // Each passed quarter adds a full 90-degree arc to the next rim midpoint. This keeps the
        // final arc under half a turn, so the default small-arc choice gives the intended sweep.
        // For example, 0.3 adds the arc to the right, then 0.05 of a turn.
        if (value > .25)
        {
          ArcSegment arcSegment = new ArcSegment();
          arcSegment.Point = new Point(width, centerPoint);
          arcSegment.SweepDirection = SweepDirection.Clockwise;
          arcSegment.IsStroked = true;
          arcSegment.Size = new Size(centerPoint, centerPoint);
          pathFigure.Segments.Add(arcSegment); // segment 2
        }

        if (value > .5)
        {
          ArcSegment arcSegment = new ArcSegment();
          arcSegment.Point = new Point(centerPoint, height);
          arcSegment.SweepDirection = SweepDirection.Clockwise;
          arcSegment.IsStroked = true;
          arcSegment.Size = new Size(centerPoint, centerPoint);
          pathFigure.Segments.Add(arcSegment); // segment 3
        }

        if (value > .75)
        {
          ArcSegment arcSegment = new ArcSegment();
          arcSegment.Point = new Point(0, centerPoint);
          arcSegment.SweepDirection = SweepDirection.Clockwise;
          arcSegment.IsStroked = true;
          arcSegment.Size = new Size(centerPoint, centerPoint);
          pathFigure.Segments.Add(arcSegment); // segment 4
        }

        ArcSegment endArcSegment = new ArcSegment();
        endArcSegment.Point = new Point(xEndPoint, yEndPoint);
        endArcSegment.SweepDirection = SweepDirection.Clockwise;
        
        endArcSegment.IsStroked = true;
        endArcSegment.Size = new Size(centerPoint, centerPoint);
        pathFigure.Segments.Add(endArcSegment); // arc up to the ending angle
      }
      

      //3 paths - Line segment
      var closingLineSegment = new LineSegment { Point = new Point(centerPoint, centerPoint) };
      pathFigure.Segments.Add(closingLineSegment);

      pathGeometry.Figures.Add(pathFigure);
      path.SetValue(Path.DataProperty, pathGeometry);
		}
    
		/// <summary>
		/// Forcing Height to match Width keeps the control square, which the height-based radius
		/// relies on, then redraws at the new size.
		/// </summary>
		private void UserControl_SizeChanged_1(object sender, SizeChangedEventArgs e)
		{
			this.Height = this.Width;
			drawSector(Value);
		}
	}
}
