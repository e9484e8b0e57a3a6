using System;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CadIntegration.Utilities
{
    /// <summary>
    /// Точки на экране для чертежа DXF. Углы - в градусах, как RotationAngle сегмента выработки:
    /// направление сегмента - угол + 90° от оси X экрана.
    /// </summary>
    public static class DxfUtilities
    {
        /// <summary>
        /// Точка на расстоянии distance от from в сторону to.
        /// </summary>
        public static Point FindPointCoordinateOnLine(double distance, Point from, Point to)
        {
            return from.ExtendSegment(to, distance);
        }

        /// <summary>
        /// Точка на окружности в направлении angle.
        /// </summary>
        public static Point FindPointOnCircle(Point center, double radius, double angle)
        {
            var radians = Math.PI * (angle + 90) / 180.0;
            return new Point(center.X + radius * Math.Cos(radians), center.Y + radius * Math.Sin(radians));
        }

        /// <summary>
        /// Точка сбоку от point на расстоянии offset: сверху (Top) или снизу (Bottom) от направления
        /// rotationAngle; Center - сама точка.
        /// </summary>
        public static Point GetRibPointByPointAndAngle(Point point, double offset, double rotationAngle, RibDxfPointTypes pointType)
        {
            var name = pointType.ToString();
            var side = name.Contains("Top") ? 1 : name.Contains("Bottom") ? -1 : 0;
            var direction = FindPointOnCircle(new Point(), 1, rotationAngle);
            return new Point(point.X + side * offset * direction.Y, point.Y - side * offset * direction.X);
        }

        /// <summary>
        /// Точки пересечения двух окружностей; null, когда они не пересекаются.
        /// </summary>
        public static (Point?, Point?) FindCrossPoints2Circles(Point center1, double radius1, Point center2, double radius2)
        {
            var between = center2 - center1;
            var distance = between.Length;
            if (distance == 0 || distance > radius1 + radius2 || distance < Math.Abs(radius1 - radius2))
                return (null, null);

            var a = (radius1 * radius1 - radius2 * radius2 + distance * distance) / (2 * distance);
            var h = Math.Sqrt(Math.Max(0, radius1 * radius1 - a * a));
            between.Normalize();
            var middle = center1 + between * a;
            var normal = new Vector(-between.Y, between.X) * h;
            return (middle + normal, middle - normal);
        }
    }
}
