/*
 * Defines the hydrogen sulfide sensor template, whose symbol is an H, a digit 2 and an S inside a
 * white circle of radius 10. The S is built from two stacked ellipses, partly hidden by a frozen
 * white polygon made in the static constructor and then rejoined by a diagonal stroke. Because of
 * this, the drawing order in OnRender matters.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

using DrawingContext = System.Windows.Media.DrawingContext;
using Point = System.Windows.Point;

namespace BRASAREX.Sensors
{
	internal class H2SSensor : SensorBase
	{
		public static readonly int CodeValue = 145;

		public override int Code
		{
			get { return CodeValue; }
		}

		public override string OriginalDisplayName
		{
			get
			{
				return  IoC.LanguageIsEnglish ? "Hydrogen sulfide sensor" : "Датчик сероводород";
			}
		}

		public override ImageSource IconSource
		{
			get
			{
				return UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/h2s_16.png",
				                                   UriKind.RelativeOrAbsolute);
			}
		}

		private static FormattedText _numberText =
			IoC.RenderCache.FormattedText("2",
			                              IoC.RenderCache.Typeface("Arial", false, false), 5, Brushes.Black, 0, double.MaxValue, TextAlignment.Left);

		private static Geometry _numberGeometry =
			IoC.RenderCache.FormattedTextGeometry(_numberText, new Point(-0.5, 0));

		/// <summary>
		/// Filled, closed white mask. Since WPF's y axis points down, it covers the right side of
		/// the upper ellipse (x 5.5 to 7.5) and the left side of the lower one (x 0.5 to 2.5),
		/// leaving the two open halves of an S.
		/// </summary>
		private static StreamGeometry _sClipGeometry = new StreamGeometry();

		static H2SSensor()
		{
			using (StreamGeometryContext gctx = _sClipGeometry.Open())
			{
				gctx.BeginFigure(new Point(7.5, -5), true, true);
				gctx.LineTo(new Point(5.5, -5), true, false);
				gctx.LineTo(new Point(2.5, -0.5), true, false);
				gctx.LineTo(new Point(0.5, -0.5), true, false);
				gctx.LineTo(new Point(0.5, 5), true, false);
				gctx.LineTo(new Point(2.5, 5), true, false);
				gctx.LineTo(new Point(5.5, 0.5), true, false);
				gctx.LineTo(new Point(7.5, 0.5), true, false);
			}
			// Freezing makes the shared static geometry read-only, so every render can reuse it.
			_sClipGeometry.Freeze();
		}

		public override void OnRender(DrawingContext ctx)
		{
			if (ctx == null)
			{
				throw new ArgumentNullException("ctx");
			}

			Pen borderPen = IoC.RenderCache.Pen(Brushes.Black, 1);
			ctx.DrawEllipse(Brushes.White, borderPen, new Point(), 10, 10);

			ctx.DrawEllipse(null, borderPen, new Point(4, 2.5), 2.5, 2.0);
			ctx.DrawEllipse(null, borderPen, new Point(4, -2.5), 2.5, 2.0);
			ctx.DrawGeometry(Brushes.White, null, _sClipGeometry);

			// Drawn after the mask, this stroke reconnects the two halves through the middle.
			ctx.DrawLine(borderPen, new Point(2.5, -0.9), new Point(5.5, 0.9));

			ctx.DrawLine(borderPen, new Point(-5.75, 5), new Point(-5.75, -5));
			ctx.DrawLine(borderPen, new Point(-1.75, 5), new Point(-1.75, -5));
			ctx.DrawLine(borderPen, new Point(-1.75, 0), new Point(-5.75, 0));

			ctx.DrawGeometry(Brushes.Black, null, _numberGeometry);
		}

		public override IRibItemTemplate Copy()
		{
			return new H2SSensor();
		}
	}
}
