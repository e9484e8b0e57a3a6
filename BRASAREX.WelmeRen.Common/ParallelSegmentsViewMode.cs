/*
 * Offers a point from the last click that lines up parallel to one of the scene's segments, when
 * the parallel-segments option is on. MouseLocation runs DistanceToValidSegment over every segment
 * in the screen geometry and keeps the best match. It then draws two info lines: index 0 is the
 * guide through the corrected point, and index 1 is the chosen segment's own line. When no segment
 * matches, it removes all info lines and returns null.
 */
namespace BRASAREX.WelmeRen.Common {
    using System.Windows;

    public class ParallelSegmentsViewMode : ViewModeBase
    {
        public override double OrderIndex {
            get { return 6; }
        }

        public override bool UsesSceneGeometryInfo {
            get {return true;}
        }

        public override bool IsCurrentlyApplicable {
            get { return ShellOptions.Default.ParallelSegmentsModeIsEnabled; }
        }

        public override Point? MouseLocation (Point mouseLocation, ScreenGeometryInfo screenGeometry) {
            var lastClick = screenGeometry.LastClickPoint;
            if (IsCurrentlyApplicable && lastClick.HasValue) {
                // Holds the running minimum; starting at double.MaxValue lets the first valid
                // segment win.
                var lastDistance = double.MaxValue;
                SceneSegment last = null;
                Point? lastDirectionPoint = null;
                Point? lastCorrectedMouseLocation = null;

                var segments = screenGeometry.Segments;
                var len = segments.Count;
                for (int i = 0; i < len; i++) {
                    var segment = segments[i];
                    Point? directionLineStart = null;
                    Point? correctedLocation = null;
                    var dist = DistanceToValidSegment(segment, mouseLocation, lastClick.Value, out directionLineStart, out correctedLocation);

                    // Skips segments that don't match and those whose guide lies under 2 units
                    // from the segment, then keeps the smallest gap; on equal gaps the later
                    // segment replaces the earlier one.
                    if (dist != null && !(dist.Value < 2) && !(dist.Value > lastDistance)) {
                        lastDistance = dist.Value;
                        last = segment;
                        lastCorrectedMouseLocation = correctedLocation;
                        lastDirectionPoint = directionLineStart;
                    }
                }

                if (lastCorrectedMouseLocation.HasValue) {
                    // lastDirectionPoint and last are set in the same step as
                    // lastCorrectedMouseLocation, so they have values here.
                    EnsureInfoLine(
                        lastCorrectedMouseLocation.Value.ExtendSegment(lastDirectionPoint.Value, screenGeometry.ScreenMaxSize()),
                        lastDirectionPoint.Value.ExtendSegment(lastCorrectedMouseLocation.Value, screenGeometry.ScreenMaxSize()),
                        0);
                    EnsureInfoLine(
                        last.FromPoint.ExtendSegment(last.ToPoint, screenGeometry.ScreenMaxSize()),
                        last.ToPoint.ExtendSegment(last.FromPoint, screenGeometry.ScreenMaxSize()),
                        1);
                    return lastCorrectedMouseLocation;
                } else {
                    RemoveAllInfoLines();
                    return null;
                }
            } else {
                return null;
            }
        }

        /// <summary>
        /// Projects the pointer onto the line through the last click parallel to the segment. If
        /// the pointer lies within 2 units of that line, it takes the nearest segment point and
        /// that point's foot on the line, and returns their distance, which is the gap between the
        /// guide and the segment. For a segment from (0, 10) to (20, 10), last click (0, 0) and
        /// pointer (5, 1), the corrected point is (5, 0), 1 unit away, and the gap is 10.
        /// </summary>
        private double? DistanceToValidSegment (SceneSegment segment, Point mouseLocation, Point lastClickPoint, out Point? directionLineStartPoint, out Point? correctedMouseLocation) {
            correctedMouseLocation = lastClickPoint.ClosestPointToLine(lastClickPoint + (segment.ToPoint - segment.FromPoint), mouseLocation);
            if (mouseLocation.DistanceTo(correctedMouseLocation.Value) < 2) {
                var projected = mouseLocation.ClosestPoint(segment.FromPoint, segment.ToPoint);
                directionLineStartPoint = lastClickPoint.ClosestPointToLine(correctedMouseLocation.Value, projected);
                return directionLineStartPoint.Value.DistanceTo(projected);
            } else {
                // correctedMouseLocation stays assigned here, but the caller ignores it whenever
                // the result is null.
                directionLineStartPoint = null;
                return null;
            }
        }
    }
}
