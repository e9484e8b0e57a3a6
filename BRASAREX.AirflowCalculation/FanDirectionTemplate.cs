using System;
using System.Linq;

using System.Windows;
using System.Windows.Media;

using BRASAREX.WelmeRen.Common;


namespace BRASAREX.AirflowCalculation
{
	/// <summary>
	/// Стрелка, указывающая направление работы вентилятора
	/// </summary>
	class FanDirectionTemplate : RibItemPreRenderTemplateBase
    {
		public const double HalfCapSize = 1; // Полу- размер треугольника-«стрелки» вентилятора

		// Содержит геометрию стрелки
		private static readonly StreamGeometry ArrowGeometry;

		/// <summary>
		/// The arrowhead is built once and frozen, so all renders share it and it can be used
		/// across threads.
		/// </summary>
		static FanDirectionTemplate()
		{
			ArrowGeometry = new StreamGeometry();

			using (StreamGeometryContext ctx = ArrowGeometry.Open())
			{
				// Closed, filled triangle with its tip at the origin and base two HalfCapSize
				// units toward negative Y.
				ctx.BeginFigure(new Point(0, 0), true, true);
				ctx.LineTo(new Point(HalfCapSize, -2.0 * HalfCapSize), true, false);
				ctx.LineTo(new Point(-HalfCapSize, -2.0 * HalfCapSize), true, false);
				ctx.LineTo(new Point(0, 0), true, false);
			}
			ArrowGeometry.Freeze();
		}

		/// <summary>
		/// Порядок отображения. У стрелок должны быть более высокие порядки отображения,
		/// чем у прочих шаблонов
		/// </summary>
		public override double OrderIndex
		{
			get { return 2; }
		}

		public override void Render(IRibItem ribItem, DrawingContext ctx)
		{
			if (ribItem == null)
			{
				throw new ArgumentNullException("ribItem");
			}

			if (ctx == null)
			{
				throw new ArgumentNullException("ctx");
			}

            // Checks run from cheapest to most specific; every early return comes before any
            // PushTransform, so nothing needs popping.
            if (!Scene.HasDisplayModeEnabled(DisplayFanDirectionsMode.ModeId))
            {
                return;
            }

			if (ribItem.Template == null || ribItem.RibSegment == null)
			{
				return;
			}

			if (!ribItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsFanProperty))
			{
				return;
			}

			// Поворачиваем систему координат на угол, соответствующий ориентации вдоль ветви
            if (!ribItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsAlignedAlongSegmentProperty))
            {
				// Items not aligned along the segment are rotated by the segment angle; aligned
				// ones get a fixed -90°.
				ctx.PushTransform(new RotateTransform(ribItem.RibSegment.RotationAngle));
			}
			else
			{
				ctx.PushTransform(new RotateTransform(-90.0));
			}

			// Масштабируем, чтобы компенсировать масштаб объекта и шаблона
			double d = 2.0 / (ribItem.Scale * ribItem.Template.Scale);
			var scaleTf = new ScaleTransform(d, d); scaleTf.Freeze();
			ctx.PushTransform(scaleTf);

			// Определяем максимально возможный размер объекта
			Rect perimeter = ribItem.Template.Perimeter();
            // Radius is the larger template side in scaled units plus 5; e.g. a side of 10 at
            // scale 1 gives 15.
            double radius = Math.Max(perimeter.Width, perimeter.Height) * ribItem.Scale * ribItem.Template.Scale + 5/*капли в мм*/;

			// Рисуем стрелку
			var brush = RenderCache.SolidColorBrush(Colors.Black, 1);
			var pen = RenderCache.Pen(brush, 0.5);
			// The shaft runs from radius/2 to -radius/3, and the head is moved to the radius/2
			// end.
			ctx.DrawLine(pen, new Point(0, radius / 2), new Point(0, -radius / 3));
			var tf = new TranslateTransform(0, radius / 2); tf.Freeze();
			ctx.PushTransform(tf);
            ctx.DrawGeometry(brush, pen, ArrowGeometry);
			// This Pop removes only the arrowhead translation.
			ctx.Pop();

			// Выполняем Pop-операции
			ctx.Pop();
			ctx.Pop();
		}
	}
}
