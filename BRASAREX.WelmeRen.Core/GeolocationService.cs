/*
 * Converts points between screen coordinates and ground north/east coordinates at a given
 * elevation, through one shared instance from Default. A screen point first goes through a
 * Parallel or Oblique projection step that folds in elevation, then a rotation by
 * GroundRotationAngle, then a multiplication by ScaleXY. ScreenXY runs the same steps in reverse,
 * so for unchanged settings the two directions are inverses. SetGroundRotationAngle and SetScaleXY
 * calibrate rotation and scale from two screen points, while Distance and Azimuth measure between
 * two points. Most setters silently ignore out-of-range values.
 */
using System;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.WelmeRen.Core
{
	public class GeolocationService: IGeolocationService
	{
		static GeolocationService _default;

		GeolocationService()
		{
			// ScaleXY starts at the ground length of one pixel at DefaultScale. For example, if a
			// pixel were 0.25 mm, ScaleXY = 4000 * 0.25 / 1000 = 1.
			_scaleXY = DefaultScale * Conversions.FromPixelToMm(1) / 1000;
		}

		public static GeolocationService Default => _default ?? (_default = new GeolocationService());

		public const double DefaultScale = 4000;

		double _groundRotationAngle;
		public double GroundRotationAngle
		{
			get
			{
				return _groundRotationAngle;
			}
			set
			{
				// Z axis rotation angle, northern axis is rotated clockwise, radians, from Screen Y axis
				_groundRotationAngle = value;
			}
		}

		double _groundRotationScreenAngle;
		public double GroundRotationScreenAngle
		{
			get
			{
				return _groundRotationScreenAngle;
			}
			set
			{
				// XY plane rotation angle, radians
				// northern axis is rotated clockwise, from *Screen* Y axis
				_groundRotationScreenAngle = value;
			}
		}

		//-------------- scales for x and y axes

		double _scaleXY;
		public double ScaleXY
		{
			get
			{
				return _scaleXY;
			}
			set
			{
				// Zero or negative values are ignored, which keeps every division by ScaleXY in
				// this class away from zero.
				if (value <= 0)
				{
					return;
				}
				_scaleXY = value;
			}
		}

		// scale applied to Z axis to make elevations proportional with X and Y
		double _scaleZ = 1;
		public double OZDistortion
		{
			get
			{
				return _scaleZ;
			}
			set
			{
				if (value <= 0)
				{
					return;
				}
				_scaleZ = value;
			}
		}

		//-------------- three dimensional rotation support

		public ProjectionTypes PrevProjectionType { get; set; }
		private ProjectionTypes _projectionType;
		public ProjectionTypes ProjectionType
		{
			get
			{
				return _projectionType;
			}
			set
			{
				// The old value is copied into PrevProjectionType on every set, even when the new
				// value equals the old one.
				PrevProjectionType = _projectionType;
				_projectionType = value;
			}
		}
		public bool LayerElevationsDisplay { get; set; }

		// in radians
		public double PrevOverheadAngle { get; set; }
		double _overheadAngle = Math.PI / 2;
		// overhead projection angle = angle of a direction consedered vertical in 3D space
		public double OverheadAngle
		{
			get
			{
				return _overheadAngle;
			}
			set
			{
				// Values outside 0 to π/2 are dropped, and PrevOverheadAngle is left unchanged.
				if (value < 0)
				{
					return;
				}
				if (value > Math.PI / 2)
				{
					return;
				}
				PrevOverheadAngle = _overheadAngle;
				_overheadAngle = value;
			}
		}

		double _oyDistortion = 1;
		// Simple projection OY axis stretch proportion
		public double OYDistortion
		{
			get
			{
				return _oyDistortion;
			}
			set
			{
				if (value <= 0)
				{
					return;
				}
				if (value > 2)
				{
					return;
				}
				_oyDistortion = value;
			}
		}

		public double PrevOYAngle { get; set; }
		// in radians
		double _oyAngle = Math.PI / 4;
		// Simple projection OY axis angle from screen OX axis
		public double OYAngle
		{
			get
			{
				return _oyAngle;
			}
			set
			{
				// Only angles strictly between 0 and π are accepted, so Math.Sin(OYAngle), a
				// divisor in NorthEast, stays positive.
				if (value <= 0)
				{
					return;
				}
				if (value >= Math.PI)
				{
					return;
				}
				PrevOYAngle = _oyAngle;
				_oyAngle = value;
			}
		}

		Point NorthEast(double x, double y)
		{
			var alpha = -GroundRotationAngle;
			double sin = Math.Sin(alpha);
			double cos = Math.Cos(alpha);
			// n0 is 1 apart from rounding, so these divisions leave the rotation by
			// -GroundRotationAngle as it is.
			var n0 = sin * sin + cos * cos;
			var ne = (x * cos + y * sin) / n0;
			var en = (y * cos - x * sin) / n0;
			var northing = ne * ScaleXY;
			en *= ScaleXY;
			return new Point(northing, en);
		}

		public Point NorthEast(Point screenXY, double elevation)
		{
			// Elevation is converted to screen units: it is stretched by OZDistortion and divided
			// by ScaleXY, the same factor that turns screen lengths into ground lengths.
			elevation *= OZDistortion / ScaleXY;
			var screen1X = screenXY.X;
			var screen1Y = screenXY.Y;
			double cartX = 0;
			double cartY = 0;
			switch (ProjectionType)
			{
				case ProjectionTypes.Parallel:
					screen1Y *= -1;
					// The offset is 0 at the default overhead angle of π/2, and then cartY is
					// simply the negated screen Y, with elevation having no effect.
					var overheadAngle = OverheadAngle - Math.PI / 2;
					cartX = screen1X;
					cartY = (screen1Y + elevation * Math.Sin(overheadAngle)) / Math.Cos(overheadAngle);
					break;
				case ProjectionTypes.Oblique:
					var alpha1 = OYDistortion;
					var alpha = OYAngle;
					// This undoes the oblique step in ScreenXY. With the default OYAngle of π/4
					// and OYDistortion of 1, ground (0, 1) at zero elevation appears at screen
					// (0.707, -0.707), and these lines turn it back into (0, 1).
					cartX = screen1X + (screen1Y + elevation) * Math.Cos(alpha) / Math.Sin(alpha);
					cartY = ((-elevation) - screen1Y) / (alpha1 * Math.Sin(alpha));
					break;
			}
			return NorthEast(cartX, cartY);
		}

		Point ScreenXY(Point northEast)
		{
			var ne = northEast.X;
			var en = northEast.Y;
			// This is the inverse of the private NorthEast(x, y): it divides out ScaleXY and
			// rotates back by the same angle.
			var northing = ne / ScaleXY;
			en /= ScaleXY;
			var alpha = -GroundRotationAngle;
			var sin = Math.Sin(alpha);
			var cos = Math.Cos(alpha);
			var screenX = northing * cos - en * sin;
			var screenY = northing * sin + en * cos;
			return new Point(screenX, screenY);
		}

		public Point ScreenXY(Point northEast, double elevation)
		{
			var tmp = ScreenXY(northEast);
			elevation *= OZDistortion / ScaleXY;
			double screenX = 0;
			double screenY = 0;
			switch (ProjectionType)
			{
				case ProjectionTypes.Parallel:
					var overheadAngle = OverheadAngle - Math.PI / 2;
					screenX = tmp.X;
					screenY = tmp.Y * Math.Cos(overheadAngle) - elevation * Math.Sin(overheadAngle);
					screenY *= -1;
					break;
				case ProjectionTypes.Oblique:
					var alpha1 = OYDistortion;
					var alpha = OYAngle;
					screenX = tmp.X + tmp.Y * alpha1 * Math.Cos(alpha);
					screenY = -tmp.Y * alpha1 * Math.Sin(alpha) - elevation;
					break;
			}
			return new Point(screenX, screenY);
		}

		public void SetGroundRotationAngle(Point fromScreenLocation, double fromElevation, Point toScreenLocation,
			double toElevation)
		{
			var p1 = NorthEast(fromScreenLocation, fromElevation);
			var p2 = NorthEast(toScreenLocation, toElevation);
			p1.Y *= -1;
			p2.Y *= -1;
			var angle = p1.AngleFromScreenVertical(p2);
			GroundRotationAngle += angle;
			// Only one full turn is added or removed, so the result lands in [0, 2π) when the sum
			// lies less than one turn outside that range.
			if (GroundRotationAngle < 0)
			{
				GroundRotationAngle += 2 * Math.PI;
			}
			if (GroundRotationAngle >= 2 * Math.PI)
			{
				GroundRotationAngle -= 2 * Math.PI;
			}
		}

		public void SetScaleXY(Point fromScreenXY, double fromElevation, Point toScreenXY, double toElevation, double length)
		{
			// ScaleXY is reset to 1 so that NorthEast returns unscaled lengths; if the two points
			// coincide, it stays at 1. For example, points 50 units apart with length 200 give
			// ScaleXY = 4.
			ScaleXY = 1; 
			var p1 = NorthEast(fromScreenXY, fromElevation);
			var p2 = NorthEast(toScreenXY, toElevation);
			if (p1.X.EpsilonEqualsTo(p2.X) && p1.Y.EpsilonEqualsTo(p2.Y))
			{
				return;
			}
			var x = Math.Abs(p1.X - p2.X);
			var y = Math.Abs(p1.Y - p2.Y);
			ScaleXY = length / Math.Sqrt(x * x + y * y);
		}

		public double Distance(Point fromScreenLocation, double fromElevation, Point toScreenLocation,
			double toElevation)
		{
			if (double.IsNaN(fromScreenLocation.X) || double.IsNaN(fromScreenLocation.Y) || double.IsNaN(toScreenLocation.X) || double.IsNaN(toScreenLocation.Y))
			{
				// Any NaN screen coordinate yields a distance of 0 without any conversion.
				return 0;
			}
			var p1 = NorthEast(fromScreenLocation, fromElevation);
			var p2 = NorthEast(toScreenLocation, toElevation);
			var x = Math.Abs(p1.X - p2.X);
			var y = Math.Abs(p1.Y - p2.Y);
			var r = Math.Sqrt(x * x + y * y);
			// The vertical part uses the raw elevations, not the OZDistortion-scaled ones. For
			// example, a horizontal distance of 3 and a height difference of 4 give 5.
			var z = Math.Abs(fromElevation - toElevation);
			return Math.Sqrt(r * r + z * z);
		}

		public double Azimuth(Point fromScreenLocation, double fromElevation, Point toScreenLocation,
			double toElevation)
		{
			var f = NorthEast(fromScreenLocation, fromElevation);
			var t = NorthEast(toScreenLocation, toElevation);
			if (f.X.EpsilonEqualsTo(t.X) && f.Y.EpsilonEqualsTo(t.Y))
			{
				return 0;
			}
			f.Y *= -1;
			t.Y *= -1;
			var angle = f.AngleFromScreenVertical(t);
			// Negative angles are shifted by a full turn, so azimuths are reported from 0 upwards.
			if (angle < 0)
			{
				return angle + 2 * Math.PI;
			}
			return angle;
		}

	}
}
