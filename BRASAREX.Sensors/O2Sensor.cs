/*
 * Defines the oxygen sensor template, whose symbol is an O and a digit 2 in a white circle of
 * radius 10. The digit geometry is built once in static fields.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

using DrawingContext = System.Windows.Media.DrawingContext;
using Point = System.Windows.Point;

namespace BRASAREX.Sensors
{
	internal class O2Sensor : SensorBase
	{
		public static readonly int CodeValue = 141;

		public override int Code
		{
			get { return CodeValue; }
		}

		public override string OriginalDisplayName
		{
			get
			{
				return  IoC.LanguageIsEnglish ? "Oxygen sensor" : "Датчик кислорода";
			}
		}

		public override ImageSource IconSource
		{
			get
			{
				return UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/o2_16.png",
				                                   UriKind.RelativeOrAbsolute);
			}
		}

		private static FormattedText _numberText =
			IoC.RenderCache.FormattedText("2",
			                              IoC.RenderCache.Typeface("Arial", false, false), 5, Brushes.Black, 0, double.MaxValue, TextAlignment.Left);

		private static Geometry _numberGeometry =
			IoC.RenderCache.FormattedTextGeometry(_numberText, new Point(3, 0));
		
		public override void OnRender(DrawingContext ctx)
		{
			if (ctx == null)
			{
				throw new ArgumentNullException("ctx");
			}

			Pen borderPen = IoC.RenderCache.Pen(Brushes.Black, 1);
			// The white disc is drawn first so the strokes after it sit on top.
			ctx.DrawEllipse(Brushes.White, borderPen, new Point(), 10, 10);

			ctx.DrawEllipse(null, borderPen, new Point(0.0, 0), 2, 5);
			
			ctx.DrawGeometry(Brushes.Black, null, _numberGeometry);
		}

		public override IRibItemTemplate Copy()
		{
			// The class has no instance fields, so a new instance is a full copy.
			return new O2Sensor();
		}
	}
}
