/*
 * Draws the self-propelled motor equipment symbol: a white circle holding a rectangle body, two
 * filled outlines named Bucket and Ore, and two wheels. The static constructor builds the two
 * outlines once and freezes them, so every instance and every render call shares them. Copy
 * returns a fresh instance, and Code, Scale and the display name identify and size the symbol in
 * the heat model view.
 */
using BRASAREX.WelmeRen.Common;
using Fluent;
using System;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.Heat
{
	class CombustionEngine : HeatModelSource
	{
		public const int CodeValue = 87;

		/// <summary>
		/// A closed figure: a 180° arc of radius 2.5 from (4.7, 1.875) to (4.7, -3.125), then a
		/// line to (9.2, 1.875). Closing the figure joins that end back to the start.
		/// </summary>
		static readonly StreamGeometry BucketGeometry;

		/// <summary>
		/// A quarter arc of radius 4.375 from (4.7, -2.5) to (9.075, 1.875), closed by the straight
		/// chord between its ends.
		/// </summary>
		static readonly StreamGeometry OreGeometry;

		static CombustionEngine()
		{
			BucketGeometry = new StreamGeometry();
			using (StreamGeometryContext ctx = BucketGeometry.Open())
			{
				ctx.BeginFigure(new Point(4.7, 1.875), true, true);
				ctx.ArcTo(new Point(4.7, -3.125), new Size(2.5, 2.5), 180, true, SweepDirection.Clockwise, true, true);
				ctx.LineTo(new Point(9.2, 1.875), true, true);
			}
			// Freezing makes the shared geometry read-only, so WPF can draw it from any thread
			// without tracking changes.
			BucketGeometry.Freeze();

			OreGeometry = new StreamGeometry();
			using (StreamGeometryContext ctx = OreGeometry.Open())
			{
				ctx.BeginFigure(new Point(4.7, -2.5), true, true);
				ctx.ArcTo(new Point(9.075, 1.875), new Size(4.375, 4.375), 90, false, SweepDirection.Clockwise, true, true);
			}
			OreGeometry.Freeze();
		}

		public override void OnRender(DrawingContext ctx)
		{
			Pen penBlack = RibItemTemplateBase.RenderCache.Pen(RibItemTemplateBase.RenderCache.SolidColorBrush(Colors.Black, 1), 0.5);
			// Two pen widths are used: 0.5 for the outer circle and 0.1 for the finer inner
			// details.
			Pen penBlack1 = RibItemTemplateBase.RenderCache.Pen(RibItemTemplateBase.RenderCache.SolidColorBrush(Colors.Black, 1), 0.1);

			ctx.DrawEllipse(Brushes.White, penBlack, new Point(0, 0), 10, 10);
			ctx.DrawRectangle(Brushes.Goldenrod, penBlack1, new Rect(-8.75, -1.875, 10, 3.75));
			// Ore is drawn before Bucket, so Bucket paints over it wherever the two overlap.
			ctx.DrawGeometry(Brushes.DarkGray, penBlack1, OreGeometry);
			ctx.DrawGeometry(Brushes.Goldenrod, penBlack1, BucketGeometry);

			// Each wheel is a black disc of radius 2.5 with an unoutlined dark grey hub of radius
			// 0.83 drawn on top.
			ctx.DrawEllipse(Brushes.Black, penBlack1, new Point(-5, 0), 2.5, 2.5);
			ctx.DrawEllipse(Brushes.DarkGray, null, new Point(-5, 0), 0.83, 0.83);
			ctx.DrawEllipse(Brushes.Black, penBlack1, new Point(1.5, 0), 2.5, 2.5);
			ctx.DrawEllipse(Brushes.DarkGray, null, new Point(1.5, 0), 0.83, 0.83);
		}

		public override double Scale
		{
			get { return 1.8 * HeatModelView.Scale; }
		}

		public override IRibItemTemplate Copy()
		{
			return new CombustionEngine();
		}

		public override int Code
		{
			get { return CodeValue; }
		}

		public override string OriginalDisplayName =>
			IoC.LanguageIsEnglish ? "Motor equipment" : "Самоходное двигательное оборудование";

		public override ImageSource IconSource =>
			UIHelpers.CreateImageSource(@"pack://application:,,,/BRASAREX;component/Images/combustion_engine_16.png", UriKind.RelativeOrAbsolute);
	}
}
