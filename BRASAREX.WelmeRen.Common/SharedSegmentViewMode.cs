using System;
using System.Windows;
using BRASAREX.WelmeRen.Common.Annotations;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Snaps the pointer onto the extension of an existing segment. When a second segment's
    /// extension also passes close by, it snaps to the point where both extensions meet.
    /// </summary>
    public class SharedSegmentViewMode : ViewModeBase
    {
        /// <summary>
        /// Gets a value that indicates how order is determined.
        /// The different implementations compete at the order index in which they supply a result and the best result is applied.
        /// Smaller values are being considered earlier. Lower priority is less effective and might not be applied at all.
        /// Equal priority may be accepted as there are depending conditions on the respective implementations.
        /// </summary>
        public override double OrderIndex { get { return 4; } }

        /// <summary>
        /// Gets the segment count for the last located shared segments.
        /// </summary>
        [UsedImplicitly]
        public int SharedSegmentCount { get; private set; }

        /// <summary>
        /// Gets a value whether this view mode makes use of the scene geometry analysis.
        /// </summary>
        public override bool UsesSceneGeometryInfo { get { return true; } }

        /// <summary>
        /// Gets a value whether this view mode is in general applicable.
        /// </summary>
        public override bool IsCurrentlyApplicable
        {
            get { return ShellOptions.Default.SharedSegmentsModeIsEnabled; }
        }

        /// <summary>
        /// Returns a corrected version of the current mouse location.
        /// The mode may perform no correction or could also return null for the location to signal that the correction should not be applied.
        /// </summary>
        public override Point? MouseLocation(Point mouseLocation, ScreenGeometryInfo screenGeometry)
        {
            // clear info lines as we will add anyway if the current conditions meet requirements later
            this.RemoveAllInfoLines();

            // Info lines were cleared above, so a disabled mode leaves nothing on the scene.
            if (this.IsCurrentlyApplicable)
            {
                SceneSegment firstFoundSegment;
                Point firstSegmentLineEnd;
                var firstMatchResult = this.MouseLocation(mouseLocation, screenGeometry, null, out firstFoundSegment, out firstSegmentLineEnd);

                if (firstMatchResult == null || firstFoundSegment == null)
                {
                    SharedSegmentCount = 0;
                    return null;
                }

                SceneSegment secondFoundSegment;
                Point secondSegmentLineEnd;
                // The second search starts from the first snapped point and excludes the first
                // segment. This way the result lies near both extensions.
                var secondMatchResult = this.MouseLocation(firstMatchResult.Value, screenGeometry, firstFoundSegment, out secondFoundSegment, out secondSegmentLineEnd);
                if (secondMatchResult != null)
                {
                    SharedSegmentCount = 2;
                    EnsureInfoLine(firstSegmentLineEnd, firstSegmentLineEnd.ExtendSegment(secondMatchResult.Value, screenGeometry.ScreenMaxSize()));
                    EnsureInfoLine(secondSegmentLineEnd, secondSegmentLineEnd.ExtendSegment(secondMatchResult.Value, screenGeometry.ScreenMaxSize()), 1);
                    return secondMatchResult;
                }

                SharedSegmentCount = 1;
                EnsureInfoLine(firstSegmentLineEnd, firstSegmentLineEnd.ExtendSegment(firstMatchResult.Value, screenGeometry.ScreenMaxSize()));
                return firstMatchResult;
            }
            return null;
        }

        /// <summary>
        /// Finds the nearest segment whose line passes within ProximityDistance of the pointer.
        /// Returns the projected point, the segment, and its far end point for drawing the guide
        /// line.
        /// </summary>
        private Point? MouseLocation(Point mouseLocation, ScreenGeometryInfo screenGeometry, SceneSegment excludedSegment, out SceneSegment selectedSegment, out Point targetInfoLineEnd)
        {
            selectedSegment = null;
            var lastClickPoint = screenGeometry.LastClickPoint;
            Point? correctedMouseLocation = null;
            targetInfoLineEnd = default(Point);

            double nearestSegmentDistance = Double.MaxValue;

            var segments = screenGeometry.Segments;
            for (int i = segments.Count, segmentIndex = 0; segmentIndex < i; segmentIndex++)
            {
                var segment = segments[segmentIndex];

                if (lastClickPoint.HasValue)
                {
                    // Skips the segment that joins the last click to the pointer, in either
                    // direction, so the line being drawn does not snap to itself.
                    if (segment.FromPoint.DistanceIsLessThan(lastClickPoint.Value, ProximityDistance) && segment.ToPoint.DistanceIsLessThan(mouseLocation, ProximityDistance)
                        || (segment.ToPoint.DistanceIsLessThan(lastClickPoint.Value, ProximityDistance) && segment.FromPoint.DistanceIsLessThan(mouseLocation, ProximityDistance)))
                        continue;
                }

                Point correctedPoint, targetLineEnd;
                var distance = DistanceForValidSegment(segment, mouseLocation, out correctedPoint, out targetLineEnd);
                // Rejects projections lying within ProximityDistance of an endpoint. Unlike the
                // other modes, ties keep the earlier segment because the test uses > rather than
                // >=.
                if (distance == null
                    || segment == excludedSegment || distance < ProximityDistance || distance > nearestSegmentDistance
                    )
                    continue;

                nearestSegmentDistance = distance.Value;
                correctedMouseLocation = correctedPoint;
                targetInfoLineEnd = targetLineEnd;
                selectedSegment = segment;
            }

            return correctedMouseLocation;
        }

        private double? DistanceForValidSegment(SceneSegment segment, Point mouseLocation, out Point closestPointOnSegmentLine, out Point distantPointOnSegmentLine)
        {
            // The projection is onto the infinite line, so points beyond either end of the segment
            // also qualify.
            closestPointOnSegmentLine = segment.FromPoint.ClosestPointToLine(segment.ToPoint, mouseLocation);
            if (closestPointOnSegmentLine.DistanceIsLessThan(mouseLocation, ProximityDistance))
            {
                var fromDistance = closestPointOnSegmentLine.DistanceTo(segment.FromPoint);
                var toDistance = closestPointOnSegmentLine.DistanceTo(segment.ToPoint);

                // The score is the distance to the nearer endpoint. The guide line is drawn from
                // the farther endpoint through the snapped point.
                var returnValue = Math.Min(fromDistance, toDistance);

                distantPointOnSegmentLine = fromDistance > toDistance ? segment.FromPoint : segment.ToPoint;

                return returnValue;
            }
            distantPointOnSegmentLine = default (Point);
            return null;
        }
    }
}
