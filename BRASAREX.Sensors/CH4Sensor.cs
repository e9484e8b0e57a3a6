/*
 * Defines the methane sensor template: its code, localized name, icon and a symbol drawn around
 * the origin. The symbol is a white circle of radius 10 holding the letters C and H and a small
 * digit 4. The digit's text and geometry are built once in static fields and reused on every
 * render.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

using DrawingContext = System.Windows.Media.DrawingContext;
using Point = System.Windows.Point;

namespace BRASAREX.Sensors
{
	internal class CH4Sensor : SensorBase
	{
		public static readonly int CodeValue = 144;

		public override int Code
		{
			get { return CodeValue; }
		}

		public override string OriginalDisplayName
		{
			get
			{
				return  IoC.LanguageIsEnglish ? "Methane sensor" : "Датчик метана";
			}
		}

		public override ImageSource IconSource
		{
			get
			{
				return UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/ch4_16.png",
				                                   UriKind.RelativeOrAbsolute);
			}
		}

		private static FormattedText _numberText =
			IoC.RenderCache.FormattedText("4",
			                              IoC.RenderCache.Typeface("Arial", false, false), 5, Brushes.Black, 0, double.MaxValue, TextAlignment.Left);

		private static Geometry _numberGeometry =
			IoC.RenderCache.FormattedTextGeometry(_numberText, new Point(5.25, 0));

		public override void OnRender(DrawingContext ctx)
		{
			if (ctx == null)
			{
				throw new ArgumentNullException("ctx");
			}

			Pen borderPen = IoC.RenderCache.Pen(Brushes.Black, 1);
			// Later shapes paint over this white disc, so it must be drawn first.
			ctx.DrawEllipse(Brushes.White, borderPen, new Point(), 10, 10);

			ctx.DrawEllipse(null, borderPen, new Point(-3, 0), 2, 5);
			// Drawn after the ellipse, this white patch spans x -2 to 0. It hides the ellipse's
			// right edge at x -1 between y -2 and 2, which turns the ring into a C.
			ctx.DrawRectangle(Brushes.White, null, new Rect(-2, -2, 2, 4));

			ctx.DrawLine(borderPen, new Point(4.25, 5), new Point(4.25, -5));
			ctx.DrawLine(borderPen, new Point(0.25, 5), new Point(0.25, -5));
			ctx.DrawLine(borderPen, new Point(0.25, 0), new Point(4.25, 0));

			ctx.DrawGeometry(Brushes.Black, null, _numberGeometry);
		}

		public override IRibItemTemplate Copy()
		{
			return new CH4Sensor();
		}
	}
}
