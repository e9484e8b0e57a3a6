/*
 * Builds the geometry of a small wireframe cube preview, used by the ProjectionSettings window,
 * and exposes it as dependency properties that the window can bind to or read. ProjectionSettings
 * creates one ProjectionCube with a new CalculationPointsService. It then calls CalculatePoints
 * whenever the projection mode changes or a view model reports an edit through its callback. Each
 * call resets eight corner points and sends them, plus two label anchors, through the service's
 * GetScreenCoordinates with the same ProjectionParameters. It then replaces all twelve edge paths,
 * the axis label margins and, in oblique mode only, the two guide lines. Until the first call,
 * every path property is null and every double is 0, so nothing is drawn.
 */
using BRASAREX.WelmeRen.Common.Annotations;
using System;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.UI.Controls
{
    /// <summary>
    /// Derives from DependencyObject rather than a visual element, so it only holds values and
    /// raises property change notifications and draws nothing itself. Like any DependencyObject, it
    /// must be used on the thread that created it, which in ProjectionSettings is the window's
    /// constructor thread.
    /// </summary>
    public sealed class ProjectionCube : DependencyObject
    {
        #region DP

        /// <summary>
        /// The defaults are written as 0.0 because WPF requires a metadata default to match the
        /// registered type exactly; an int literal 0 would make registration throw for a double
        /// property.
        /// </summary>
        public static readonly DependencyProperty CubeZTitleLeftMarginProperty =
            DependencyProperty.Register(nameof(CubeZTitleLeftMargin), typeof(double), typeof(ProjectionCube), new PropertyMetadata(0.0));

        public static readonly DependencyProperty CubeZTitleTopMarginProperty =
            DependencyProperty.Register(nameof(CubeZTitleTopMargin), typeof(double), typeof(ProjectionCube), new PropertyMetadata(0.0));

        public static readonly DependencyProperty CubeXTitleTopMarginProperty =
            DependencyProperty.Register(nameof(CubeXTitleTopMargin), typeof(double), typeof(ProjectionCube), new PropertyMetadata(0.0));

        public static readonly DependencyProperty CubeXTitleLeftMarginProperty =
            DependencyProperty.Register(nameof(CubeXTitleLeftMargin), typeof(double), typeof(ProjectionCube), new PropertyMetadata(0.0));

        public static readonly DependencyProperty CubeYTitleLeftMarginProperty =
            DependencyProperty.Register(nameof(CubeYTitleLeftMargin), typeof(double), typeof(ProjectionCube), new PropertyMetadata(0.0));

        public static readonly DependencyProperty CubeYTitleTopMarginProperty =
            DependencyProperty.Register(nameof(CubeYTitleTopMargin), typeof(double), typeof(ProjectionCube), new PropertyMetadata(0.0));

        /// <summary>
        /// Edge paths default to null, which draws no edge until CalculatePoints assigns a
        /// collection.
        /// </summary>
        public static readonly DependencyProperty LinePath1Property =
            DependencyProperty.Register(nameof(LinePath1), typeof(PathFigureCollection), typeof(ProjectionCube), new PropertyMetadata(null));

        public static readonly DependencyProperty LinePath2Property =
            DependencyProperty.Register(nameof(LinePath2), typeof(PathFigureCollection), typeof(ProjectionCube), new PropertyMetadata(null));

        public static readonly DependencyProperty LinePath3Property =
            DependencyProperty.Register(nameof(LinePath3), typeof(PathFigureCollection), typeof(ProjectionCube), new PropertyMetadata(null));

        public static readonly DependencyProperty LinePath4Property =
            DependencyProperty.Register(nameof(LinePath4), typeof(PathFigureCollection), typeof(ProjectionCube), new PropertyMetadata(null));

        public static readonly DependencyProperty LinePath5Property =
            DependencyProperty.Register(nameof(LinePath5), typeof(PathFigureCollection), typeof(ProjectionCube), new PropertyMetadata(null));

        public static readonly DependencyProperty LinePath6Property =
            DependencyProperty.Register(nameof(LinePath6), typeof(PathFigureCollection), typeof(ProjectionCube), new PropertyMetadata(null));

        public static readonly DependencyProperty LinePath7Property =
            DependencyProperty.Register(nameof(LinePath7), typeof(PathFigureCollection), typeof(ProjectionCube), new PropertyMetadata(null));

        public static readonly DependencyProperty LinePath8Property =
            DependencyProperty.Register(nameof(LinePath8), typeof(PathFigureCollection), typeof(ProjectionCube), new PropertyMetadata(null));

        public static readonly DependencyProperty LinePath9Property =
            DependencyProperty.Register(nameof(LinePath9), typeof(PathFigureCollection), typeof(ProjectionCube), new PropertyMetadata(null));

        public static readonly DependencyProperty LinePath10Property =
            DependencyProperty.Register(nameof(LinePath10), typeof(PathFigureCollection), typeof(ProjectionCube), new PropertyMetadata(null));

        public static readonly DependencyProperty LinePath11Property =
            DependencyProperty.Register(nameof(LinePath11), typeof(PathFigureCollection), typeof(ProjectionCube), new PropertyMetadata(null));

        public static readonly DependencyProperty LinePath12Property =
            DependencyProperty.Register(nameof(LinePath12), typeof(PathFigureCollection), typeof(ProjectionCube), new PropertyMetadata(null));

        public static readonly DependencyProperty CubeXOffsetProperty =
            DependencyProperty.Register(nameof(CubeXOffset), typeof(double), typeof(ProjectionCube), new PropertyMetadata(0.0));

        public static readonly DependencyProperty CubeYOffsetProperty =
            DependencyProperty.Register(nameof(CubeYOffset), typeof(double), typeof(ProjectionCube), new PropertyMetadata(0.0));

        /// <summary>
        /// HorizontalLine and ObliqueLine hold a collection only while the last CalculatePoints
        /// call was in oblique mode; otherwise they are null.
        /// </summary>
        public static readonly DependencyProperty HorizontalLineProperty =
            DependencyProperty.Register(nameof(HorizontalLine), typeof(PathFigureCollection), typeof(ProjectionCube), new PropertyMetadata(null));

        public static readonly DependencyProperty ObliqueLineProperty =
            DependencyProperty.Register(nameof(ObliqueLine), typeof(PathFigureCollection), typeof(ProjectionCube), new PropertyMetadata(null));

        /// <summary>
        /// ObliqueLineAngle is written only in oblique mode, so after a switch to parallel it keeps
        /// the last oblique value.
        /// </summary>
        public static readonly DependencyProperty ObliqueLineAngleProperty =
            DependencyProperty.Register(nameof(ObliqueLineAngle), typeof(double), typeof(ProjectionCube), new PropertyMetadata(0.0));

        #endregion

        /// <summary>
        /// WPF bindings read and write the dependency property directly through GetValue and
        /// SetValue, bypassing these wrappers, so logic added to a wrapper would not run for bound
        /// updates.
        /// </summary>
        public PathFigureCollection LinePath1
        {
            get { return (PathFigureCollection)GetValue(LinePath1Property); }
            set { SetValue(LinePath1Property, value); }
        }

        public PathFigureCollection LinePath2
        {
            get { return (PathFigureCollection)GetValue(LinePath2Property); }
            set { SetValue(LinePath2Property, value); }
        }

        public PathFigureCollection LinePath3
        {
            get { return (PathFigureCollection)GetValue(LinePath3Property); }
            set { SetValue(LinePath3Property, value); }
        }

        public PathFigureCollection LinePath4
        {
            get { return (PathFigureCollection)GetValue(LinePath4Property); }
            set { SetValue(LinePath4Property, value); }
        }

        public PathFigureCollection LinePath5
        {
            get { return (PathFigureCollection)GetValue(LinePath5Property); }
            set { SetValue(LinePath5Property, value); }
        }

        public PathFigureCollection LinePath6
        {
            get { return (PathFigureCollection)GetValue(LinePath6Property); }
            set { SetValue(LinePath6Property, value); }
        }

        public PathFigureCollection LinePath7
        {
            get { return (PathFigureCollection)GetValue(LinePath7Property); }
            set { SetValue(LinePath7Property, value); }
        }

        public PathFigureCollection LinePath8
        {
            get { return (PathFigureCollection)GetValue(LinePath8Property); }
            set { SetValue(LinePath8Property, value); }
        }

        public PathFigureCollection LinePath9
        {
            get { return (PathFigureCollection)GetValue(LinePath9Property); }
            set { SetValue(LinePath9Property, value); }
        }

        public PathFigureCollection LinePath10
        {
            get { return (PathFigureCollection)GetValue(LinePath10Property); }
            set { SetValue(LinePath10Property, value); }
        }

        public PathFigureCollection LinePath11
        {
            get { return (PathFigureCollection)GetValue(LinePath11Property); }
            set { SetValue(LinePath11Property, value); }
        }

        public PathFigureCollection LinePath12
        {
            get { return (PathFigureCollection)GetValue(LinePath12Property); }
            set { SetValue(LinePath12Property, value); }
        }

        /// <summary>
        /// The six title margins hold raw projected screen coordinates, written as a group by
        /// CalculatePoints on every call.
        /// </summary>
        public double CubeZTitleLeftMargin
        {
            get { return (double)GetValue(CubeZTitleLeftMarginProperty); }
            set { SetValue(CubeZTitleLeftMarginProperty, value); }
        }

        public double CubeZTitleTopMargin
        {
            get { return (double)GetValue(CubeZTitleTopMarginProperty); }
            set { SetValue(CubeZTitleTopMarginProperty, value); }
        }

        public double CubeXTitleTopMargin
        {
            get { return (double)GetValue(CubeXTitleTopMarginProperty); }
            set { SetValue(CubeXTitleTopMarginProperty, value); }
        }

        public double CubeXTitleLeftMargin
        {
            get { return (double)GetValue(CubeXTitleLeftMarginProperty); }
            set { SetValue(CubeXTitleLeftMarginProperty, value); }
        }

        public double CubeYTitleLeftMargin
        {
            get { return (double)GetValue(CubeYTitleLeftMarginProperty); }
            set { SetValue(CubeYTitleLeftMarginProperty, value); }
        }

        public double CubeYTitleTopMargin
        {
            get { return (double)GetValue(CubeYTitleTopMarginProperty); }
            set { SetValue(CubeYTitleTopMarginProperty, value); }
        }

        public double CubeXOffset
        {
            get { return (double)GetValue(CubeXOffsetProperty); }
            set { SetValue(CubeXOffsetProperty, value); }
        }

        public double CubeYOffset
        {
            get { return (double)GetValue(CubeYOffsetProperty); }
            set { SetValue(CubeYOffsetProperty, value); }
        }

        public PathFigureCollection HorizontalLine
        {
            get { return (PathFigureCollection)GetValue(HorizontalLineProperty); }
            set { SetValue(HorizontalLineProperty, value); }
        }

        public PathFigureCollection ObliqueLine
        {
            get { return (PathFigureCollection)GetValue(ObliqueLineProperty); }
            set { SetValue(ObliqueLineProperty, value); }
        }

        public double ObliqueLineAngle
        {
            get { return (double)GetValue(ObliqueLineAngleProperty); }
            set { SetValue(ObliqueLineAngleProperty, value); }
        }

        /// <summary>
        /// Edge length of the cube. The label anchors (85, -12 and the 25 lift) and the ±125 guide
        /// lines are separate literals, so changing this alone moves the corners but not the labels
        /// or guides.
        /// </summary>
        private const double CubeRib = 75.0;

        /// <summary>
        /// The corners are plain auto properties, not dependency properties, so assigning them
        /// raises no change notification. CalculatePoints replaces all eight before it reads any of
        /// them.
        /// </summary>
        public AxisWithObject.Inner3DPoint BackwardPoint1 { get; set; }
        public AxisWithObject.Inner3DPoint BackwardPoint2 { get; set; }
        public AxisWithObject.Inner3DPoint BackwardPoint3 { get; set; }
        public AxisWithObject.Inner3DPoint BackwardPoint4 { get; set; }
        public AxisWithObject.Inner3DPoint ForwardPoint1 { get; set; }
        public AxisWithObject.Inner3DPoint ForwardPoint2 { get; set; }
        public AxisWithObject.Inner3DPoint ForwardPoint3 { get; set; }
        public AxisWithObject.Inner3DPoint ForwardPoint4 { get; set; }

        /// <summary>
        /// Required by every CalculatePoints call; it is set once in the constructor and never
        /// replaced.
        /// </summary>
        private readonly CalculationPointsService _calculationPointsService;

        /// <summary>
        /// The null check runs at run time regardless of the NotNull annotation, so a null service
        /// fails here rather than on the first CalculatePoints call.
        /// </summary>
        public ProjectionCube([NotNull] CalculationPointsService calculationPointsService)
        {
            _calculationPointsService = calculationPointsService ?? throw new ArgumentNullException(nameof(calculationPointsService));
        }

        /// <summary>
        /// Rebuilds the twelve cube edges, the axis label positions and the oblique guide lines
        /// from the given parameters. Every call starts from the same unit cube, so results never
        /// depend on earlier calls.
        /// </summary>
        public void CalculatePoints(ProjectionParameters parameters)
        {
            // The corner properties are publicly settable, so they are reset each time; values
            // assigned from outside never carry into the projection.
            void ResetCoordinates()
            {
                // Cube of rib 75 with one corner at the origin. Backward corners have y = 0 and
                // forward corners y = 75. Index 1 is x = 0, z = 0; 2 is x = 75, z = 0; 3 is x =
                // 75, z = 75; 4 is x = 0, z = 75.
                BackwardPoint1 = new AxisWithObject.Inner3DPoint(0, 0, 0);
                // Each assignment is independent, so the interleaved backward and forward order
                // has no effect on the result.
                ForwardPoint1 = new AxisWithObject.Inner3DPoint(0, CubeRib, 0);
                BackwardPoint2 = new AxisWithObject.Inner3DPoint(CubeRib, 0, 0);
                ForwardPoint2 = new AxisWithObject.Inner3DPoint(CubeRib, CubeRib, 0);
                ForwardPoint3 = new AxisWithObject.Inner3DPoint(CubeRib, CubeRib, CubeRib);
                BackwardPoint3 = new AxisWithObject.Inner3DPoint(CubeRib, 0, CubeRib);
                BackwardPoint4 = new AxisWithObject.Inner3DPoint(0, 0, CubeRib);
                ForwardPoint4 = new AxisWithObject.Inner3DPoint(0, CubeRib, CubeRib);
            }

            ResetCoordinates();

            var backwardPoint1Screen = _calculationPointsService.GetScreenCoordinates(BackwardPoint1, parameters);
            var forwardPoint1Screen = _calculationPointsService.GetScreenCoordinates(ForwardPoint1, parameters);
            var forwardPoint2Screen = _calculationPointsService.GetScreenCoordinates(ForwardPoint2, parameters);
            var backwardPoint2Screen = _calculationPointsService.GetScreenCoordinates(BackwardPoint2, parameters);
            var forwardPoint3Screen = _calculationPointsService.GetScreenCoordinates(ForwardPoint3, parameters);
            var backwardPoint3Screen = _calculationPointsService.GetScreenCoordinates(BackwardPoint3, parameters);
            var forwardPoint4Screen = _calculationPointsService.GetScreenCoordinates(ForwardPoint4, parameters);
            var backwardPoint4Screen = _calculationPointsService.GetScreenCoordinates(BackwardPoint4, parameters);

            // The point stored in zAxis places the "X" label and the one in xAxis places the "Y"
            // label. Both are projected with the same parameters as the cube, so the labels follow
            // it when it rotates.
            var zAxis = _calculationPointsService.GetScreenCoordinates(new AxisWithObject.Inner3DPoint(85, -12, 0), parameters);
            // 85 is the rib of 75 plus 10, so this anchor sits 10 units past the forward face
            // along the y axis. The other anchor sits 10 units past the rib along x and is shifted
            // by -12 in y.
            var xAxis = _calculationPointsService.GetScreenCoordinates(new AxisWithObject.Inner3DPoint(0, 85, 0), parameters);
            // The projected coordinates are copied without adjustment; no text size or alignment
            // offset is applied here.
            CubeXTitleLeftMargin = zAxis.X;
            CubeXTitleTopMargin = zAxis.Y;
            CubeYTitleLeftMargin = xAxis.X;
            CubeYTitleTopMargin = xAxis.Y;
            // The "Z" label sits 25 units above the projected top-back corner (0, 0, 75).
            CubeZTitleLeftMargin = backwardPoint4Screen.X;
            // WPF screen Y grows downward, so subtracting lifts the label. For example, a
            // projected corner at (40, -60) puts the Z title at (40, -85).
            CubeZTitleTopMargin = backwardPoint4Screen.Y - 25;

            // Guide lines exist only for oblique projection; setting them to null in parallel mode
            // leaves the two dashed paths empty.
            if (parameters.IsObliqueProjection)
            {
                // The horizontal guide runs from -125 to 125 through the inner canvas origin. That
                // is 250 units, which fits inside the 300-wide preview.
                var p1 = new Point(-125, 0);
                var p2 = new Point(125, 0);
                var horizontalLinePoly = new PolyLineSegment(new System.Collections.Generic.List<Point> { p1, p2 }, true);
                // PathFigure.IsFilled already defaults to true, so setting it here gives the same
                // result as the edge figures that omit it. With only two points, the figure
                // encloses no area to fill.
                HorizontalLine = new PathFigureCollection { new PathFigure { Segments = new PathSegmentCollection { horizontalLinePoly }, StartPoint = p1, IsFilled = true } };

                // The oblique guide starts as the same horizontal segment and is turned by
                // ObliqueLineAngle about the canvas origin.
                var p3 = new Point(-125, 0);
                var p4 = new Point(125, 0);
                var obliqueLinePoly = new PolyLineSegment(new System.Collections.Generic.List<Point> { p3, p4 }, true);
                // Both guides share the same unrotated geometry. Only ObliqueLineAngle tells them
                // apart, so changes to the tilt belong in that angle, not in these points.
                ObliqueLine = new PathFigureCollection { new PathFigure { Segments = new PathSegmentCollection { obliqueLinePoly }, StartPoint = p3, IsFilled = true } };
                // The settings window passes XOYAngle as 180 minus the displayed angle in oblique
                // mode, so this equals minus the displayed angle. For example, a display of 45
                // gives XOYAngle 135 and a rotation of -45.
                ObliqueLineAngle = -(180 - parameters.XOYAngle);
            }
            else
            {
                // Clearing both guides here is what hides them in parallel mode; ObliqueLineAngle
                // is left untouched.
                HorizontalLine = null;
                ObliqueLine = null;
            }

            // Lines 1 to 4 join each forward corner to the backward corner with the same index,
            // giving the four edges along y.
            var line1poly = new PolyLineSegment(new System.Collections.Generic.List<Point> { forwardPoint1Screen, backwardPoint1Screen }, true);
            // A new PathFigureCollection is built on every call. Because the new reference differs
            // from the old one, the dependency property raises a change each time even when the
            // geometry is identical, so bound views redraw.
            LinePath1 = new PathFigureCollection { new PathFigure { Segments = new PathSegmentCollection { line1poly }, StartPoint = forwardPoint1Screen, IsFilled = true } };

            var line2poly = new PolyLineSegment(new System.Collections.Generic.List<Point> { forwardPoint2Screen, backwardPoint2Screen }, true);
            // StartPoint repeats the first point of the segment list, so each figure runs from the
            // forward corner to its matching backward corner. For index 2 these are (75, 75, 0)
            // and (75, 0, 0) before projection.
            LinePath2 = new PathFigureCollection { new PathFigure { Segments = new PathSegmentCollection { line2poly }, StartPoint = forwardPoint2Screen } };

            var line3poly = new PolyLineSegment(new System.Collections.Generic.List<Point> { forwardPoint3Screen, backwardPoint3Screen }, true);
            LinePath3 = new PathFigureCollection { new PathFigure { Segments = new PathSegmentCollection { line3poly }, StartPoint = forwardPoint3Screen } };

            var line4poly = new PolyLineSegment(new System.Collections.Generic.List<Point> { forwardPoint4Screen, backwardPoint4Screen }, true);
            LinePath4 = new PathFigureCollection { new PathFigure { Segments = new PathSegmentCollection { line4poly }, StartPoint = forwardPoint4Screen } };

            // Lines 5 to 8 are the four edges along z.
            var line5poly = new PolyLineSegment(new System.Collections.Generic.List<Point> { forwardPoint1Screen, forwardPoint4Screen }, true);
            // Joins (0, 75, 0) to (0, 75, 75) before projection, the left vertical edge of the
            // forward face.
            LinePath5 = new PathFigureCollection { new PathFigure { Segments = new PathSegmentCollection { line5poly }, StartPoint = forwardPoint1Screen } };

            var line6poly = new PolyLineSegment(new System.Collections.Generic.List<Point> { forwardPoint2Screen, forwardPoint3Screen }, true);
            // Joins (75, 75, 0) to (75, 75, 75), the right vertical edge of the forward face.
            LinePath6 = new PathFigureCollection { new PathFigure { Segments = new PathSegmentCollection { line6poly }, StartPoint = forwardPoint2Screen } };

            var line7poly = new PolyLineSegment(new System.Collections.Generic.List<Point> { backwardPoint1Screen, backwardPoint4Screen }, true);
            // Joins (0, 0, 0) to (0, 0, 75), the left vertical edge of the backward face. Its top
            // end is the same corner the Z title is placed above.
            LinePath7 = new PathFigureCollection { new PathFigure { Segments = new PathSegmentCollection { line7poly }, StartPoint = backwardPoint1Screen } };

            var line8poly = new PolyLineSegment(new System.Collections.Generic.List<Point> { backwardPoint2Screen, backwardPoint3Screen }, true);
            // Joins (75, 0, 0) to (75, 0, 75), the right vertical edge of the backward face.
            LinePath8 = new PathFigureCollection { new PathFigure { Segments = new PathSegmentCollection { line8poly }, StartPoint = backwardPoint2Screen } };

            // Lines 9 to 12 are the four edges along x. Together the twelve paths draw each cube
            // edge exactly once.
            var line9poly = new PolyLineSegment(new System.Collections.Generic.List<Point> { forwardPoint1Screen, forwardPoint2Screen }, true);
            // Joins (0, 75, 0) to (75, 75, 0), the bottom edge of the forward face.
            LinePath9 = new PathFigureCollection { new PathFigure { Segments = new PathSegmentCollection { line9poly }, StartPoint = forwardPoint1Screen } };

            var line10poly = new PolyLineSegment(new System.Collections.Generic.List<Point> { forwardPoint3Screen, forwardPoint4Screen }, true);
            // Joins (75, 75, 75) to (0, 75, 75), the top edge of the forward face, running in the
            // negative x direction.
            LinePath10 = new PathFigureCollection { new PathFigure { Segments = new PathSegmentCollection { line10poly }, StartPoint = forwardPoint3Screen } };

            var line11poly = new PolyLineSegment(new System.Collections.Generic.List<Point> { backwardPoint1Screen, backwardPoint2Screen }, true);
            // Joins (0, 0, 0) to (75, 0, 0), the bottom edge of the backward face along the x
            // axis.
            LinePath11 = new PathFigureCollection { new PathFigure { Segments = new PathSegmentCollection { line11poly }, StartPoint = backwardPoint1Screen } };

            var line12poly = new PolyLineSegment(new System.Collections.Generic.List<Point> { backwardPoint3Screen, backwardPoint4Screen }, true);
            LinePath12 = new PathFigureCollection { new PathFigure { Segments = new PathSegmentCollection { line12poly }, StartPoint = backwardPoint3Screen } };
        }
    }
}
