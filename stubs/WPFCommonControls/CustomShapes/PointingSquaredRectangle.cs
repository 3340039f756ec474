// Stand-in for the maker's WPFCommonControls library (not served by any registry):
// a rectangle with an arrow whose tip sits PointDistance along its left edge.
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace WPFCommonControls.CustomShapes
{
    public class PointingSquaredRectangle : Shape
    {
        public static readonly DependencyProperty PointDistanceProperty = DependencyProperty.Register(
            nameof(PointDistance), typeof(double), typeof(PointingSquaredRectangle),
            new FrameworkPropertyMetadata(16.0, FrameworkPropertyMetadataOptions.AffectsRender));

        public double PointDistance
        {
            get => (double)GetValue(PointDistanceProperty);
            set => SetValue(PointDistanceProperty, value);
        }

        protected override Geometry DefiningGeometry
        {
            get
            {
                double w = ActualWidth, h = ActualHeight, arrow = 8;
                var figure = new PathFigure { StartPoint = new Point(arrow, 0), IsClosed = true };
                figure.Segments.Add(new LineSegment(new Point(w, 0), true));
                figure.Segments.Add(new LineSegment(new Point(w, h), true));
                figure.Segments.Add(new LineSegment(new Point(arrow, h), true));
                figure.Segments.Add(new LineSegment(new Point(arrow, PointDistance + arrow), true));
                figure.Segments.Add(new LineSegment(new Point(0, PointDistance), true));
                figure.Segments.Add(new LineSegment(new Point(arrow, PointDistance - arrow), true));
                return new PathGeometry(new[] { figure });
            }
        }
    }
}
