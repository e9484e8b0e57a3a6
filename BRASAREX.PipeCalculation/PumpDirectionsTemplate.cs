/*
 * Draws a black arrow over pumps to show which way they move liquid. Render checks the display
 * mode and the pump property first. It then rotates either with the segment or by a fixed -90
 * degrees, rescales by the item's combined scale, and draws a shaft and the shared arrowhead
 * geometry. It pops each transform it pushed.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;
using Math = System.Math;
using IoC = BRASAREX.WelmeRen.Common.IoC;

namespace BRASAREX.PipeCalculation
{
	/// <summary>
	/// Шаблон для рисования стрелок, показывающих направление перекачки жидкости насосом.
	/// </summary>
	internal class PumpDirectionsTemplate : RibItemPreRenderTemplateBase
	{
		#region Private Members

		/// <summary>
		/// Half the width of the arrowhead. With value 1 the head spans x from -1 to 1 and its base
		/// lies at y = -2.
		/// </summary>
		public const double HalfCapSize = 1;
		
		/// <summary>
		/// Геометрия стрелочки в абсолютных координатах.
		/// </summary>
		private static readonly StreamGeometry ArrowGeometry;


		static PumpDirectionsTemplate()
		{
			ArrowGeometry = new StreamGeometry();
			using (var ctx = ArrowGeometry.Open())
			{
				// По вертикале 
				ctx.BeginFigure(new Point(0, 0), true, true);
				// The figure is a closed, filled triangle with its tip at (0,0) and its base
				// corners at (1,-2) and (-1,-2).
				ctx.LineTo(new Point(1 * HalfCapSize, -2 * HalfCapSize), true, false);
				ctx.LineTo(new Point(-1 * HalfCapSize, -2 * HalfCapSize), true, false);
				ctx.LineTo(new Point(0, 0), true, false);
			}
			// Freezing makes the shared static geometry read-only, so every render can reuse it.
			ArrowGeometry.Freeze();
		}

		#endregion


		#region Public Members

		public sealed override double OrderIndex { get { return 2; } }

		#endregion


		#region Protected Members

		public sealed override void Render(IRibItem ribItem, DrawingContext ctx)
		{
		    if (ribItem == null) throw new ArgumentNullException("ribItem");
		    if (ctx == null) throw new ArgumentNullException("ctx");
            if (!Scene.HasDisplayModeEnabled(DisplayPumpDirectionsMode.ModeId))
				return;
			// Items with no template or no segment return before any transform is pushed, so
			// nothing needs popping.
			if (ribItem.Template == null || ribItem.RibSegment == null)
				return;
			if (!ribItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsPumpProperty))
				return;
			// Items not aligned along the segment take the segment's rotation angle. Aligned items
			// take -90 degrees. Either branch pushes exactly one transform.
			if (!ribItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsAlignedAlongSegmentProperty))
			{
				ctx.PushTransform(new RotateTransform(ribItem.RibSegment.RotationAngle));
			}
			else
			{
				ctx.PushTransform(new RotateTransform(-90));
	}
		// Example: item scale 2 and template scale 0.5 give 2 / (2 * 0.5) = 2. A zero scale
		// product makes this double infinite.
		double scaleChanger = 2 / (ribItem.Scale * ribItem.Template.Scale);
			// пляшем от размера значка
			ScaleTransform changeScale = new ScaleTransform(scaleChanger, scaleChanger);
			changeScale.Freeze();
			ctx.PushTransform(changeScale);

		// Отступ (не учитывается масштаб, чтобы было видно, что планируется установка насоса, а не ресурса на трубе).
			Rect imageSize = ribItem.Template.Perimeter();
			// Takes the larger side of the template perimeter, multiplies it by both scales and
			// adds 5. For example, a 20 by 10 perimeter at scales 1 and 1 gives 25.
			double offset = Math.Max(imageSize.Width, imageSize.Height) * ribItem.Scale * ribItem.Template.Scale + 5;

			// стрелка
			var brush = RenderCache.SolidColorBrush(Colors.Black);
			Pen pen = RenderCache.Pen(brush, 0.5);
			// For offset 25, the shaft runs from y = 12.5 to about y = -8.3.
			ctx.DrawLine(pen, new Point(0, offset / 2), new Point(0, -offset / 3));

			// Moves the arrowhead's tip to the shaft's end at y = offset / 2.
			TranslateTransform translate = new TranslateTransform(0, offset / 2);
			translate.Freeze();
			ctx.PushTransform(translate);

			ctx.DrawGeometry(brush, pen, ArrowGeometry);
			// These three pops undo the translate, the scale and the rotation in that order,
			// leaving the context as Render received it.
			ctx.Pop();

			ctx.Pop();
			ctx.Pop();
		}

		#endregion
	}
}
