/*
 * Defines the nitrogen oxides sensor template, whose symbol is an N, an O and a small x inside a
 * white circle of radius 10. The N is held as a frozen static path built once in the static
 * constructor.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

using DrawingContext = System.Windows.Media.DrawingContext;
using Point = System.Windows.Point;

namespace BRASAREX.Sensors
{
	internal class NOxSensor : SensorBase
	{
		public static readonly int CodeValue = 143;

		/// <summary>
		/// Open, unfilled polyline between x -4.75 and -0.75. With y pointing down, it rises from
		/// the bottom left, runs diagonally down to the bottom right, and climbs again, tracing an
		/// N.
		/// </summary>
		private static readonly StreamGeometry _nLetterGeometry;

		static NOxSensor()
		{
			_nLetterGeometry = new StreamGeometry();

			using (StreamGeometryContext gctx = _nLetterGeometry.Open())
			{
				gctx.BeginFigure(new Point(-4.75, 5.5), false, false);
				gctx.LineTo(new Point(-4.75, -5), true, false);
				gctx.LineTo(new Point(-0.75, 5), true, false);
				gctx.LineTo(new Point(-0.75, -5.5), true, false);
			}

			_nLetterGeometry.Freeze();
		}

		public override int Code
		{
			get { return CodeValue; }
		}

		public override string OriginalDisplayName
		{
			get
			{
				return  IoC.LanguageIsEnglish ? "Nitrogen oxides sensor" : "Датчик окислов азота";
			}
		}

		public override ImageSource IconSource
		{
			get
			{
				return UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/nox_16.png",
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

			ctx.DrawGeometry(null, borderPen, _nLetterGeometry);
			ctx.DrawEllipse(null, borderPen, new Point(2.75, 0), 2, 5);

			// The thinner pen and the span y 0 to 5, below the centre line, keep the x smaller
			// than the letters.
			Pen xPen = IoC.RenderCache.Pen(Brushes.Black, 0.75);
			ctx.DrawLine(xPen, new Point(6, 0), new Point(7.5, 5));
			ctx.DrawLine(xPen, new Point(7.5, 0), new Point(6, 5));
		}

		public override IRibItemTemplate Copy()
		{
			return new NOxSensor();
		}
	}
}
