namespace BRASAREX.WelmeRen.Common {
    using System;
    using System.Windows;

    public class OrthoViewMode : ViewModeBase
    {
        /// <summary>
        ///     Angle delta, in radians
        /// </summary>
        public const double OrthoModeAngleDelta = 0.2617993877991494;

        public override double OrderIndex {
            get {return 100;}
        }
        public override bool UsesSceneGeometryInfo {
            get {return false;}
        }

        public override bool IsCurrentlyApplicable {
            get { return ShellOptions.Default.OrthoModeIsEnabled; }
        }

        /// <summary>
        /// Returns null without touching the info lines when the mode is off or there is no last
        /// click; otherwise it returns the snapped point, or null when the pointer is off the ray.
        /// </summary>
        public override Point? MouseLocation (Point mouseLocation, ScreenGeometryInfo screenGeometry) {
            if (IsCurrentlyApplicable) {
                var last = screenGeometry.LastClickPoint;
                if (last.HasValue) {
                    var orthoLocation = CalculateOrthoLocation(mouseLocation, last.Value);
                    if (orthoLocation.HasValue) {
                        EnsureInfoLine(last.Value, last.Value.ExtendSegment(orthoLocation.Value, screenGeometry.ScreenMaxSize()), 0);
                    } else {
                        RemoveAllInfoLines();
                    }
                    return orthoLocation;
                }
            }
            return null;
        }

        private static Point? CalculateOrthoLocation (Point currentSchemaLocation, Point lastSchemaLocation) {
            // Rounds the pointer's angle to a whole number of steps, with ties going to even: an
            // angle of 0.30 gives 0.30 / 0.2618 ≈ 1.15, which rounds to one step.
            var deltasCount = Math.Round(lastSchemaLocation.AngleFromScreenVertical(currentSchemaLocation) / OrthoModeAngleDelta, 0, MidpointRounding.ToEven);
            var snapped = deltasCount * OrthoModeAngleDelta;
            // Projects the pointer onto the line through the last click with direction (-sin, cos)
            // of the snapped angle, so angle 0 gives direction (0, 1).
            var projected = lastSchemaLocation.ClosestPointToLine(lastSchemaLocation + new Vector(-Math.Sin(snapped), Math.Cos(snapped)), currentSchemaLocation);
            // Snapping only applies within 2 units of the ray, so the pointer moves freely
            // elsewhere.
            if (projected.DistanceIsLessThan(currentSchemaLocation, 2))
                return projected;
            else
                return null;
        }

        public void OnAlgorithmFinishOrCancel() {
            RemoveAllInfoLines();
        }
    }
}
