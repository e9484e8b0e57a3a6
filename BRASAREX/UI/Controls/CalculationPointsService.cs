/*
 * Projects a 3D point onto 2D screen coordinates. GetScreenCoordinates first runs SetUp, which
 * turns the parameters into the distortion fields, the radian angle fields and the projection
 * type. ScreenXY then rotates the X/Y pair in the ground plane, and the result is combined with
 * scaled Z by a parallel or an oblique projection. The fields are rewritten on every call.
 */
using System;
using BRASAREX.WelmeRen.Common.Annotations;
using System.Windows;

namespace BRASAREX.UI.Controls
{
    public sealed class CalculationPointsService
    {
        #region Fields

        const double ScaleXy = 1.0;
        double _ozDistortion;
        double _oYDistortion;
        double _groundRotationAngle;
        double _oYAngle;
        double _overheadAngle;
        
   
        #endregion

        #region Properties

        private ProjectionTypes ProjectionType { get; set; }

        #endregion

        #region Methods

        private void SetUp([NotNull]ProjectionParameters parameters)
        {
            if (parameters == null)
                throw new ArgumentNullException("parameters");
            double ozAngle;
            // OZ distortion up to 100 maps linearly onto 0..1, so 50 gives 0.5. Above 100 it maps
            // to 1 + value/1000, so 500 gives 1.5, and exactly 1000 gives 2.
            if (Math.Abs(parameters.OZDistortion - 1000) < double.Epsilon)
            {
                _ozDistortion = 2;
            }
            else
            {
                var distortion = parameters.OZDistortion/100;
                var plusDistortion = distortion/10;
                var newValue = 1 + Convert.ToDouble(plusDistortion);
                _ozDistortion = parameters.OZDistortion <= 100 ? distortion : newValue;
            }
            _oYDistortion = parameters.OYDistortion / 100;
            _groundRotationAngle = parameters.GroundRotationAngle * Math.PI / 180;
            _oYAngle = (180 - parameters.XOYAngle) * Math.PI / 180;
            // Overhead angles below one degree count as zero, and the others are rounded to whole
            // degrees, so 2.5 becomes 3.
            ozAngle = parameters.OverheadAngle < 1 ? 0 : Math.Round(parameters.OverheadAngle, MidpointRounding.AwayFromZero);
            _overheadAngle = ozAngle * Math.PI / 180;
            ProjectionType = (ProjectionTypes)Convert.ToInt32(parameters.IsObliqueProjection);
        }

        private Point ScreenXY(Point northEast)
        {
            var n = northEast.X;
            var e = northEast.Y;
            var locN = n / ScaleXy;
            e = e / ScaleXy;
            // Rotates by the negated ground angle: with 90 degrees, the point (1, 0) becomes (0,
            // -1). ScaleXy is 1, so the divisions leave the values unchanged.
            var newAngle = -_groundRotationAngle; 
            var sinValue = Math.Sin(newAngle);
            var cosValue = Math.Cos(newAngle);
            var x = locN * cosValue - e * sinValue;
            var y = locN * sinValue + e * cosValue;
            return new Point(x, y);
        }

        public Point GetScreenCoordinates(AxisWithObject.Inner3DPoint inner3DPoint, ProjectionParameters parameters)
        {
            if (inner3DPoint == null)
                throw new ArgumentNullException("inner3DPoint");
            if (parameters == null)
                throw new ArgumentNullException("parameters");
            SetUp(parameters);
            var z = inner3DPoint.Z;
            var pNorthEast = new Point(inner3DPoint.X, inner3DPoint.Y);
            var screenXy = ScreenXY(pNorthEast);
            z = z * _ozDistortion / ScaleXy;
            double x = 0;
            double y = 0;
            switch (ProjectionType)
            {
                case ProjectionTypes.Parallel:
                    // An overhead angle of 90 degrees gives a plan view, where z drops out and y
                    // is the rotated Y. An overhead angle of 0 gives cos = 0 and sin = -1, so y is
                    // z alone. The result is negated because screen Y grows downward.
                    var parallelOz = _overheadAngle - (Math.PI / 2);
                    x = screenXy.X;
                    y = screenXy.Y * Math.Cos(parallelOz) - z * Math.Sin(parallelOz);
                    y = y * -1;
                    break;
                case ProjectionTypes.Oblique:
                    var obliqueOy = _oYDistortion;
                    var obliqueAngle = _oYAngle;
                    // With XOYAngle 135 and OYDistortion 50, the receding axis runs at 45 degrees
                    // at half length, so the rotated point (0, 2) with z 0 lands at about (0.71,
                    // -0.71).
                    x = screenXy.X + screenXy.Y * obliqueOy * Math.Cos(obliqueAngle);
                    y = -screenXy.Y * obliqueOy * Math.Sin(obliqueAngle) - z;
                    break;
            }
            // A projection type that matches neither case leaves the point at the origin.
            var result = new Point(x, y);
            return result;
        }

        #endregion
    }
}
