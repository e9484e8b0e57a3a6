/*
 * Maps screen points to east/north points and back at a given elevation, and holds the projection
 * settings: projection type, ground rotation, XY scale, axis angles and distortions, with previous
 * values kept for the projection type and two angles.
 */
using System.Windows;

namespace BRASAREX.WelmeRen.Common
{
    public interface IGeolocationService
    {
        ProjectionTypes ProjectionType { get; set; }

        ProjectionTypes PrevProjectionType { get; set; }

        bool LayerElevationsDisplay { get; set; }

        double GroundRotationAngle { get; set; }

        double GroundRotationScreenAngle { get; set; }

        double ScaleXY { get; set; }

        double OZDistortion { get; set; }

        double PrevOverheadAngle { get; set; }

        double PrevOYAngle { get; set; }

        double OverheadAngle { get; set; }

        double OYDistortion { get; set; }

        double OYAngle { get; set; }


        Point NorthEast(Point screenXY, double elevation);

        Point ScreenXY(Point eastNorth, double elevation);

        /// <summary>
        /// Derives the ground rotation from two screen points with elevations; SetScaleXY below
        /// also takes the real length between the points.
        /// </summary>
        void SetGroundRotationAngle(Point fromScreenLocation, double fromElevation, Point toScreenLocation, double toElevation);

        void SetScaleXY(Point fromScreenLocation, double fromElevation, Point toScreenLocation, double toElevation, double length);

        double Distance(Point fromScreenXY, double fromElevation, Point toScreenXY, double toElevation);

        double Azimuth(Point fromScreenLocation, double fromElevation, Point toScreenLocation, double toElevation);
    }

}
