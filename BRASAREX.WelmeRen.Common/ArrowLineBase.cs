using System;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    ///   Provides a base class for all arrow shapes.
    /// </summary>
    public abstract class ArrowLineBase : VisualObject
    {
        private readonly PathFigure _pathFigureHead1;
        private readonly PathFigure _pathFigureHead2;
        public static readonly DependencyProperty ArrowAngleProperty =
            DependencyProperty.Register("ArrowAngle", typeof(double), typeof(ArrowLineBase), new FrameworkPropertyMetadata(45.0, FrameworkPropertyMetadataOptions.AffectsMeasure));
        public static readonly DependencyProperty ArrowLengthProperty =
            DependencyProperty.Register("ArrowLength", typeof(double), typeof(ArrowLineBase), new FrameworkPropertyMetadata(12.0, FrameworkPropertyMetadataOptions.AffectsMeasure));
        public static readonly DependencyProperty ArrowEndsProperty =
            DependencyProperty.Register("ArrowEnds", typeof(ArrowEnds), typeof(ArrowLineBase), new FrameworkPropertyMetadata(ArrowEnds.End, FrameworkPropertyMetadataOptions.AffectsMeasure));

        public static readonly DependencyProperty IsArrowClosedProperty =
            DependencyProperty.Register("IsArrowClosed", typeof(bool), typeof(ArrowLineBase), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsMeasure));

        protected PathGeometry PathGeometry { get; private set; }
        protected PathFigure PathFigureLine { get; private set; }
        protected PolyLineSegment PolySegmentLine { get; private set; }
        /// <summary>
        ///   Gets or sets the pen that is used to draw the line.
        /// </summary>
        /// <value>The pen that is used to draw the line.</value>
        public Pen StrokePen { get; set; }

        /// <summary>
        ///   Gets or sets the angle of the arrow points.
        /// </summary>
        /// <value>The angle of the arrow points.</value>
        public double ArrowAngle
        {
            get { return (double)GetValue(ArrowAngleProperty); }
            set { SetValue(ArrowAngleProperty, value); }
        }

        /// <summary>
        ///   Gets or sets the length of the arrow points.
        /// </summary>
        /// <value>The length of the arrow points.</value>
        public double ArrowLength
        {
            get { return (double)GetValue(ArrowLengthProperty); }
            set { SetValue(ArrowLengthProperty, value); }
        }

        /// <summary>
        ///   Gets or sets a value indicating to what ends of the lines arrow points should be added.
        /// </summary>
        /// <value>A value indicating to what ends of the lines arrow points should be added.</value>
        public ArrowEnds ArrowEnds
        {
            get { return (ArrowEnds)GetValue(ArrowEndsProperty); }
            set { SetValue(ArrowEndsProperty, value); }
        }

        /// <summary>
        ///   Gets or sets a value indicating whether the arrow points are open or closed.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the shape is closed; otherwise, <c>false</c>.
        /// </value>
        public bool IsArrowClosed
        {
            get { return (bool)GetValue(IsArrowClosedProperty); }
            set { SetValue(IsArrowClosedProperty, value); }
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref = "ArrowLineBase" /> class.
        /// </summary>
        protected ArrowLineBase()
        {
            if (RenderCache != null)
            {
                StrokePen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black), 1);
            }
            PathGeometry = new PathGeometry();
            PathFigureLine = new PathFigure();
            PolySegmentLine = new PolyLineSegment();
            PathFigureLine.Segments.Add(PolySegmentLine);

            _pathFigureHead1 = new PathFigure();
            var polyHead1 = new PolyLineSegment();
            _pathFigureHead1.Segments.Add(polyHead1);

            _pathFigureHead2 = new PathFigure();
            var polyHead2 = new PolyLineSegment();
            _pathFigureHead2.Segments.Add(polyHead2);
        }

        /// <summary>
        ///   Gets the geometry that defines this instance.
        /// </summary>
        protected virtual Geometry DefiningGeometry
        {
            get
            {
                // With no points yet there is no direction to aim an arrow, so no heads are added.
                int count = PolySegmentLine.Points.Count;
                if (count > 0)
                {
                    // ArrowEnds is tested as flags, so a value that holds both Start and End draws
                    // both heads.
                    if ((ArrowEnds & ArrowEnds.Start) == ArrowEnds.Start)
                    {
                        // The start head is computed with the arguments reversed so its tip sits
                        // on StartPoint and points away from the line.
                        Point arrowStart = PathFigureLine.StartPoint, arrowEnd = PolySegmentLine.Points[0];
                        PathGeometry.Figures.Add(CalculateArrow(
                            _pathFigureHead1, arrowEnd, arrowStart));
                    }
                    if ((ArrowEnds & ArrowEnds.End) == ArrowEnds.End)
                    {
                        // For one segment the previous point is StartPoint; for a polyline it is
                        // the second-to-last point, so the head follows the last segment's
                        // direction.
                        Point arrowStart = count == 1 ? PathFigureLine.StartPoint : PolySegmentLine.Points[count - 2];
                        Point arrowEnd = PolySegmentLine.Points[count - 1];
                        PathGeometry.Figures.Add(CalculateArrow(
                            _pathFigureHead2, arrowStart, arrowEnd));
                    }
                }
                return PathGeometry;
            }
        }

        /// <summary>
        /// Reuses the given figure and its single PolyLineSegment, so each head figure must be
        /// built in the constructor with exactly one segment.
        /// </summary>
        private PathFigure CalculateArrow(PathFigure pathFigure, Point fromPoint, Point toPoint)
        {
            Matrix m = new Matrix();
            Vector arrowVector = fromPoint - toPoint;
            // Coincident endpoints give a zero vector, and normalizing it yields NaN coordinates,
            // so the head is then not drawn meaningfully.
            arrowVector.Normalize();
            arrowVector *= ArrowLength;

            PolyLineSegment head = (PolyLineSegment)pathFigure.Segments[0];
            head.Points.Clear();

            // The vector points back along the line and is turned by half the angle each way. With
            // the default 45 and 12, each barb is 12 long and 22.5 degrees off the line.
            m.Rotate(ArrowAngle / 2);
            pathFigure.StartPoint = toPoint + arrowVector * m;
            head.Points.Add(toPoint);
            // Rotating by minus the full angle from +half gives -half, mirroring the first barb.
            m.Rotate(-ArrowAngle);
            head.Points.Add(toPoint + arrowVector * m);

            // When closed, the figure joins the two barb ends, so filling with the stroke brush
            // gives a solid triangle.
            pathFigure.IsClosed = IsArrowClosed;
            pathFigure.IsFilled = IsArrowClosed;
            return pathFigure;
        }

        /// <summary>
        ///   Renders the specified drawing context.
        /// </summary>
        /// <param name="ctx">The drawing context.</param>
        public override void Render(DrawingContext ctx)
        {
            // With no pen or brush nothing is drawn; this happens when RenderCache was null at
            // construction and no pen was set later.
            if (StrokePen != null && StrokePen.Brush != null)
            {
                ctx.DrawGeometry(StrokePen.Brush, StrokePen, DefiningGeometry);
            }
        }
    }
}
