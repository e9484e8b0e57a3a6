using System;
using System.Windows;
using BRASAREX.WelmeRen.Common.Annotations;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Provides normal restriction on the last mouse clicked location.
    /// </summary>
    public class SharedNormalViewMode : ViewModeBase
    {
        /// <summary>
        /// Gets a value that indicates how order is determined.
        /// The different implementations compete at the order index in which they supply a result and the best result is applied.
        /// Smaller values are being considered earlier. Lower priority is less effective and might not be applied at all.
        /// Equal priority may be accepted as there are depending conditions on the respective implementations.
        /// </summary>
        public override double OrderIndex { get { return 5; } }

        /// <summary>
        /// Gets a value whether this view mode makes use of the scene geometry analysis.
        /// </summary>
        public override bool UsesSceneGeometryInfo { get { return true; } }

        /// <summary>
        /// Gets a value whether this view mode is in general applicable.
        /// </summary>
        public override bool IsCurrentlyApplicable
        {
            get { return ShellOptions.Default.SharedNormalsModeIsEnabled; }
        }

        /// <summary>
        /// Returns a corrected version of the current mouse location.
        /// The mode may perform no correction or could also return null for the location to signal that the correction should not be applied.
        /// </summary>
        public override Point? MouseLocation(Point mouseLocation, ScreenGeometryInfo screenGeometry)
        {
            // Needs a previous click, because the snap line runs through it perpendicular to a
            // segment.
            if (this.IsCurrentlyApplicable && screenGeometry.LastClickPoint.HasValue)
            {
                double nearestSegmentDistance = Double.MaxValue;

                Point? nearestPointMatch = null;
                Point? nearestSegmentPoint = null;
                SceneSegment nearestSegment = null;
                var segments = screenGeometry.Segments;
                for (int i = segments.Count, segmentIndex = 0; segmentIndex < i; segmentIndex++)
                {
                    var segment = segments[segmentIndex];

                    Point? targetPoint, segmentPoint;
                    var distance = this.DistanceForValidSegment(
                        mouseLocation, screenGeometry.LastClickPoint.Value, segment, out targetPoint, out segmentPoint);

                    // A null distance compares false, so segments rejected by
                    // DistanceForValidSegment are skipped. Ties go to the later segment.
                    if (distance <= nearestSegmentDistance)
                    {
                        nearestSegmentDistance = distance.Value;
                        nearestSegmentPoint = segmentPoint;
                        nearestPointMatch = targetPoint;
                        nearestSegment = segment;
                    }
                }

                if (nearestPointMatch.HasValue)
                {
                    // Line 0 is the perpendicular through the last click, extended to screen size
                    // in both directions. Line 1 is the reference segment, and line 2 runs from
                    // its start to the foot of the perpendicular.
                    this.EnsureInfoLine(screenGeometry.LastClickPoint.Value.ExtendSegment(nearestPointMatch.Value, screenGeometry.ScreenMaxSize()), nearestPointMatch.Value.ExtendSegment(screenGeometry.LastClickPoint.Value, screenGeometry.ScreenMaxSize()));
                    this.EnsureInfoLine(nearestSegment.FromPoint, nearestSegment.ToPoint, 1);
                    this.EnsureInfoLine(nearestSegment.FromPoint, nearestSegmentPoint.Value, 2);
                }
                else
                    this.RemoveAllInfoLines();

                // Returns the snapped point, or null when no segment qualified.
                return nearestPointMatch;
            }
            return null;
        }

        /// <summary>
        /// Accepts the segment only when the pointer lies within ProximityDistance of the line
        /// through lastClickPoint perpendicular to it. The score is the distance from the snapped
        /// point to the segment's line.
        /// </summary>
        private double? DistanceForValidSegment(Point mouseLocation, Point lastClickPoint, SceneSegment segment, out Point? correctedMouseLocation, out Point? closestPointOnSegment)
        {
            // Turning the segment direction by 90 degrees gives the direction of the perpendicular
            // drawn through the last click.
            var midlineDirection = (segment.FromPoint - segment.ToPoint).Turn90();

            correctedMouseLocation = lastClickPoint.ClosestPointToLine(lastClickPoint + midlineDirection, mouseLocation);
            
            if (correctedMouseLocation.Value.DistanceTo(mouseLocation) < ProximityDistance)
            {
                closestPointOnSegment = segment.FromPoint.ClosestPointToLine(segment.ToPoint, correctedMouseLocation.Value);
                return closestPointOnSegment.Value.DistanceTo(correctedMouseLocation.Value);
            }

            closestPointOnSegment = null;
            return null;
        }
    }
}
