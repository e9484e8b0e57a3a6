using System;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Plane geometry on scene points, vectors and rectangles. Angles are in degrees unless the
    /// name says radians; rotations turn the way WPF's RotateTransform does.
    /// </summary>
    public static class GeometryExtensions
    {
        public static double DistanceTo(this Point point, Point otherPoint)
        {
            return (otherPoint - point).Length;
        }

        public static bool DistanceIsLessThan(this Point point, Point otherPoint, double distance)
        {
            return (otherPoint - point).LengthSquared < distance * distance;
        }

        /// <summary>
        /// The point at the given distance from this point in the direction of toPoint; toPoint
        /// itself when the two coincide.
        /// </summary>
        public static Point ExtendSegment(this Point point, Point toPoint, double length)
        {
            var direction = toPoint - point;
            if (direction.Length == 0)
                return toPoint;
            direction.Normalize();
            return point + direction * length;
        }

        /// <summary>
        /// Angle in radians from the screen's downward vertical to the direction from fromPoint to
        /// toPoint: 0 for straight down, π/2 for straight left.
        /// </summary>
        public static double AngleFromScreenVertical(this Point fromPoint, Point toPoint)
        {
            return Math.Atan2(fromPoint.X - toPoint.X, toPoint.Y - fromPoint.Y);
        }

        /// <summary>
        /// Projection of the point onto the line through linePoint1 and linePoint2.
        /// </summary>
        public static Point ClosestPointToLine(this Point linePoint1, Point linePoint2, Point point)
        {
            var direction = linePoint2 - linePoint1;
            if (direction.LengthSquared == 0)
                return linePoint1;
            var t = Vector.Multiply(point - linePoint1, direction) / direction.LengthSquared;
            return linePoint1 + direction * t;
        }

        /// <summary>
        /// The point of the segment nearest to this point.
        /// </summary>
        public static Point ClosestPoint(this Point point, Point segmentFrom, Point segmentTo)
        {
            var direction = segmentTo - segmentFrom;
            if (direction.LengthSquared == 0)
                return segmentFrom;
            var t = Vector.Multiply(point - segmentFrom, direction) / direction.LengthSquared;
            return segmentFrom + direction * Math.Max(0, Math.Min(1, t));
        }

        /// <summary>
        /// The vector turned by a right angle.
        /// </summary>
        public static Vector Turn90(this Vector vector)
        {
            return new Vector(-vector.Y, vector.X);
        }

        public static Point Rotate(this Point point, double angle, Point center)
        {
            var matrix = Matrix.Identity;
            matrix.RotateAt(angle, center.X, center.Y);
            return matrix.Transform(point);
        }

        /// <summary>
        /// Bounds of the rectangle turned about the centre (the origin by default).
        /// </summary>
        public static Rect Rotate(this Rect rect, double angle, Point center = default)
        {
            var matrix = Matrix.Identity;
            matrix.RotateAt(angle, center.X, center.Y);
            rect.Transform(matrix);
            return rect;
        }

        /// <summary>
        /// Whether the circle of the given centre and radius touches the rectangle.
        /// </summary>
        public static bool IntersectsWith(this Rect rect, Point center, double radius)
        {
            if (rect.IsEmpty)
                return false;
            var nearest = new Point(Math.Max(rect.Left, Math.Min(center.X, rect.Right)),
                                    Math.Max(rect.Top, Math.Min(center.Y, rect.Bottom)));
            return (center - nearest).LengthSquared <= radius * radius;
        }

        /// <summary>
        /// Above on the scene (smaller Y) than the line through linePoint1 and linePoint2 at the
        /// point's X; for a vertical line, right of it.
        /// </summary>
        public static bool PointIsAboveLine(this Point point, Point linePoint1, Point linePoint2)
        {
            var dx = linePoint2.X - linePoint1.X;
            if (dx == 0)
                return point.X > linePoint1.X;
            return point.Y < linePoint1.Y + (linePoint2.Y - linePoint1.Y) * (point.X - linePoint1.X) / dx;
        }

        public static bool EpsilonEqualsTo(this double value, double otherValue) => Math.Abs(value - otherValue) < double.Epsilon;

        public static bool EpsilonEqualsToZero(this double value) => Math.Abs(value) < double.Epsilon;

        /// <summary>
        /// True when the point lies within the rectangle spanned by two points (a point already on
        /// their line then lies on the segment between them); a margin of 1e-5 absorbs rounding.
        /// </summary>
        public static bool IsBetweenTwoPoints(this Point point, Point first, Point second)
        {
            const double margin = 1e-5;
            return point.X >= Math.Min(first.X, second.X) - margin && point.X <= Math.Max(first.X, second.X) + margin
                && point.Y >= Math.Min(first.Y, second.Y) - margin && point.Y <= Math.Max(first.Y, second.Y) + margin;
        }
    }
}
