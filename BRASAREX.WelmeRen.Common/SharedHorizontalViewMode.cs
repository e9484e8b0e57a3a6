using System;
using System.Windows;
using BRASAREX.WelmeRen.Common.Annotations;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Provides horizontal restriction on the original mouse location.
    /// </summary>
    public class SharedHorizontalViewMode : ViewModeBase
    {
        /// <summary>
        /// Gets a value that indicates how order is determined.
        /// The different implementations compete at the order index in which they supply a result and the best result is applied.
        /// Smaller values are being considered earlier. Lower priority is less effective and might not be applied at all.
        /// Equal priority may be accepted as there are depending conditions on the respective implementations.
        /// </summary>
        public override double OrderIndex { get { return 3; } }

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

                    // Only points whose Y is within ProximityDistance of the pointer are
                    // candidates. The distance returned is the horizontal gap.
                    var distance = DistanceToValidPoint(point, mouseLocation);
                    // Points closer than ProximityDistance horizontally are skipped, so the
                    // pointer does not snap to a point it is already on. On equal distance the
                    // later point wins because the test uses <=.
                    if (distance <= nearestPointDistance && distance >= ProximityDistance)
                    {
                        nearestPointMatch = point;
                        nearestPointDistance = distance.Value;
                    }
                }

                if (nearestPointMatch.HasValue)
                {
                    // Keeps the pointer's X and takes the Y of the matched point. Example: mouse
                    // (40, 21) and point (10, 20) give (40, 20).
                    var mouseLine = new Point(mouseLocation.X, nearestPointMatch.Value.Y);

                    EnsureInfoLine(mouseLine, nearestPointMatch.Value);

                    return mouseLine;
                }
                // With no match, the guide line from an earlier call is removed.
                RemoveAllInfoLines();
            }
            return null;
        }

        /// <summary>
        /// Returns null when the point is not within tolerance vertically. A null distance makes
        /// both comparisons in the caller false.
        /// </summary>
        internal static double? DistanceToValidPoint(Point point, Point mouseLocation)
        {
            if (Math.Abs(point.Y - mouseLocation.Y) < ProximityDistance)
                return Math.Abs(point.X - mouseLocation.X);

            return null;
        }
    }
}
