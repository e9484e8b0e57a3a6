/*
 * Defines the carbon dioxide sensor template: its code, localized name, icon, and a symbol of C, O
 * and a digit 2 inside a white circle of radius 10 at the origin. The digit geometry is built once
 * in static fields.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

using DrawingContext = System.Windows.Media.DrawingContext;
using Point = System.Windows.Point;

namespace BRASAREX.Sensors
{
	internal class CO2Sensor : SensorBase
	{
		public static readonly int CodeValue = 142;

		public override int Code
		{
			get { return CodeValue; }
		}

		public override string OriginalDisplayName
		{
			get
			{
				return  IoC.LanguageIsEnglish ? "Carbon dioxide sensor" : "Датчик углекислого газа";
			}
		}

		public override ImageSource IconSource
		{
			get
			{
				return UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/co2_16.png",
				                                   UriKind.RelativeOrAbsolute);
			}
		}

		private static FormattedText _numberText =
			IoC.RenderCache.FormattedText("2",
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
			ctx.DrawEllipse(Brushes.White, borderPen, new Point(), 10, 10);

			ctx.DrawEllipse(null, borderPen, new Point(-2.75, 0), 2, 5);
			// Covers x -2 to 0, hiding the left ellipse's right edge at x -0.75 to open the C. The
			// right ellipse starts at x 0.75, so the O stays whole.
			ctx.DrawRectangle(Brushes.White, null, new Rect(-2, -2, 2, 4));
			ctx.DrawEllipse(null, borderPen, new Point(2.75, 0), 2, 5);

			ctx.DrawGeometry(Brushes.Black, null, _numberGeometry);
		}

		public override IRibItemTemplate Copy()
		{
			return new CO2Sensor();
		}
	}
}
