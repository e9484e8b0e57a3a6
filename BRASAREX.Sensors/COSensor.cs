/*
 * Defines the carbon monoxide sensor template: its code, localized name, icon, and a symbol of the
 * letters C and O inside a white circle of radius 10 centred on the origin. The shapes are the
 * same as in the CO2 symbol, without a digit.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

using DrawingContext = System.Windows.Media.DrawingContext;
using Point = System.Windows.Point;

namespace BRASAREX.Sensors
{
	internal class COSensor : SensorBase
	{
		public static readonly int CodeValue = 140;

		public override int Code
		{
			get { return CodeValue; }
		}

		public override string OriginalDisplayName
		{
			get
			{
				return  IoC.LanguageIsEnglish ? "Carbon monoxide sensor" : "Датчик окиси углерода";
			}
		}

		public override ImageSource IconSource
		{
			get
			{
				return UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/co_16.png",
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

			ctx.DrawEllipse(null, borderPen, new Point(-2.75, 0), 2, 5);
			// Must come after the left ellipse, because it paints over that ellipse's right edge
			// at x -0.75 to form the C.
			ctx.DrawRectangle(Brushes.White, null, new Rect(-2, -2, 2, 4));
			ctx.DrawEllipse(null, borderPen, new Point(2.75, 0), 2, 5);
		}

		public override IRibItemTemplate Copy()
		{
			return new COSensor();
		}
	}
}
