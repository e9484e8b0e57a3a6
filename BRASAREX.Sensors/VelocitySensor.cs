/*
 * Defines the air velocity sensor template, whose symbol is a letter V inside a white circle of
 * radius 10 at the origin. The V path is built once in the static constructor and frozen for
 * reuse.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

using DrawingContext = System.Windows.Media.DrawingContext;
using Point = System.Windows.Point;

namespace BRASAREX.Sensors
{
	internal class VelocitySensor : SensorBase
	{
		public static readonly int CodeValue = 139;

		/// <summary>
		/// Open, unfilled two-segment path from (-3, -5) down to (0, 5) and back up to (3, -5).
		/// Since y grows downward, this forms a V.
		/// </summary>
		private static StreamGeometry _letterGeometry = new StreamGeometry();

		static VelocitySensor()
		{
			using (StreamGeometryContext gctx = _letterGeometry.Open())
			{
				gctx.BeginFigure(new Point(-3, -5), false, false);
				gctx.LineTo(new Point(0, 5), true, false);
				gctx.LineTo(new Point(3, -5), true, false);
			}
			_letterGeometry.Freeze();
		}

		public override int Code
		{
			get { return CodeValue; }
		}

		public override string OriginalDisplayName
		{
			get
			{
				return  IoC.LanguageIsEnglish ? "Air velocity sensor" : "Датчик скорости воздуха";
			}
		}

		public override ImageSource IconSource
		{
			get
			{
				return UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/v_16.png",
				                                   UriKind.RelativeOrAbsolute);
			}
		}
		
		public override void OnRender(DrawingContext ctx)
		{
			if (ctx == null)
			{
				throw new ArgumentNullException("ctx");
			}

			Pen borderPen = IoC.RenderCache.Pen(Brushes.Black, 1);
			ctx.DrawEllipse(Brushes.White, borderPen, new Point(), 10, 10);

			// The null brush means the path is only stroked, not filled.
			ctx.DrawGeometry(null, borderPen, _letterGeometry);
		}

		public override IRibItemTemplate Copy()
		{
			return new VelocitySensor();
		}
	}
}
