using System;
using System.Windows;
using BRASAREX.WelmeRen.Common.Annotations;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Provides vertical restriction on the original mouse location.
    /// </summary>
    public class SharedVerticalViewMode : ViewModeBase
    {

        /// <summary>
        /// Gets a value that indicates how order is determined.
        /// The different implementations compete at the order index in which they supply a result and the best result is applied.
        /// Smaller values are being considered earlier. Lower priority is less effective and might not be applied at all.
        /// Equal priority may be accepted as there are depending conditions on the respective implementations.
        /// </summary>
        public override double OrderIndex { get { return 2; } }

        /// <summary>
        /// Gets a value whether this view mode makes use of the scene geometry analysis.
        /// </summary>
        public override bool UsesSceneGeometryInfo { get { return true; } }

        /// <summary>
        /// Gets a value whether this view mode is in general applicable.
        /// </summary>
        public override bool IsCurrentlyApplicable
        {
            get { return ShellOptions.Default.VerticalsHorizontalsModeIsEnabled; }
        }

        /// <summary>
        /// Returns a corrected version of the current mouse location.
        /// The mode may perform no correction or could also return null for the location to signal that the correction should not be applied.
        /// </summary>
        public override Point? MouseLocation(Point mouseLocation, ScreenGeometryInfo screenGeometry)
        {
            // Disabled modes return null without touching their guide lines.
            if (this.IsCurrentlyApplicable)
            {
                var scenePoints = screenGeometry.ScenePoints;
                int scenePointCount = scenePoints.Count;
                double nearestPointDistance = Double.MaxValue;

                Point? nearestPointMatch = null;
                for (int i = 0; i < scenePointCount; i++)
                {
                    var point = scenePoints[i].Location;

                    // Only points whose X is within ProximityDistance of the pointer are
                    // candidates. The distance returned is the vertical gap.
                    var distance = DistanceToValidPoint(point, mouseLocation);
                    // Points closer than ProximityDistance vertically are skipped, and on equal
                    // distance the later point wins.
                    if (distance <= nearestPointDistance && distance >= ProximityDistance)
                    {
                        nearestPointMatch = point;
                        nearestPointDistance = distance.Value;
                    }
                }

                if (nearestPointMatch.HasValue)
                {
                    // Keeps the pointer's Y and takes the X of the matched point. Example: mouse
                    // (11, 50) and point (10, 20) give (10, 50).
                    var mouseLine = new Point(nearestPointMatch.Value.X, mouseLocation.Y);

                    EnsureInfoLine(mouseLine, nearestPointMatch.Value);

                    return mouseLine;
                }
                this.RemoveAllInfoLines();
            }
            return null;
        }

        /// <summary>
        /// Returns null when the point is not within tolerance horizontally, which excludes it from
        /// the search.
        /// </summary>
        internal static double? DistanceToValidPoint(Point point, Point mouseLocation)
        {
            if (Math.Abs(point.X - mouseLocation.X) < ProximityDistance)
                return Math.Abs(point.Y - mouseLocation.Y);

            return null;
        }
    }
}
