using System.Windows;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    ///   Defines an straight line that has arrows at its start and/or end.
    /// </summary>
    public class ArrowLine : ArrowLineBase
    {
        public static readonly DependencyProperty FromProperty =
            DependencyProperty.Register("From", typeof(Point), typeof(ArrowLine), new FrameworkPropertyMetadata(new Point(), FrameworkPropertyMetadataOptions.AffectsMeasure));
        /// <summary>
        ///   Gets or sets the start point of the line.
        /// </summary>
        /// <value>The start point of the line.</value>
        public Point From
        {
            get { return (Point)GetValue(FromProperty); }
            set { SetValue(FromProperty, value); }
        }
        public static readonly DependencyProperty ToProperty =
            DependencyProperty.Register("To", typeof(Point), typeof(ArrowLine), new FrameworkPropertyMetadata(new Point(), FrameworkPropertyMetadataOptions.AffectsMeasure));

        /// <summary>
        ///   Gets or sets the endpoint of the line.
        /// </summary>
        /// <value>The endpoint of the line.</value>
        public Point To
        {
            get { return (Point)GetValue(ToProperty); }
            set { SetValue(ToProperty, value); }
        }
        /// <summary>
        ///   Gets the geometry that defines this arrow line object.
        /// </summary>
        protected override System.Windows.Media.Geometry DefiningGeometry
        {
            get
            {
                // Figures are cleared on every read because the base getter appends arrow-head
                // figures each time; without this the geometry would keep growing with each
                // render.
                PathGeometry.Figures.Clear();
                PathFigureLine.StartPoint = From;
                PolySegmentLine.Points.Clear();
                // The line is a single segment, so the base getter sees a point count of 1 and
                // takes the end arrow from StartPoint to this point.
                PolySegmentLine.Points.Add(To);
                PathGeometry.Figures.Add(PathFigureLine);
                return base.DefiningGeometry;
            }
        }

        public override bool IsInside(System.Windows.Rect rect, bool isFullyInside = false)
        {
            // The selection test uses the bounding box of the two endpoints, not the stroke, so a
            // diagonal line can match a selection rectangle that misses the drawn line itself.
            Rect lineRect = new Rect(From, To);
            if (isFullyInside)
            {
                return rect.Contains(lineRect);
            }
            return rect.IntersectsWith(lineRect);
        }
    }
}
