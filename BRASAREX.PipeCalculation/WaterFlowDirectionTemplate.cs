using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;
using BRASAREX.PipeProperties;
using IoC = BRASAREX.WelmeRen.Common.IoC;

namespace BRASAREX.PipeCalculation
{
	/// <summary>
	/// Рисует стрелки, показывающие направление потока расхода жидкости.
	/// </summary>
	internal class WaterflowDirectionTemplate : RibPostRenderTemplateBase
    {
        #region Private Fields

        #region private static fields

        /// <summary>
        /// Половинная толщина колпачка стрелочки, направленной в положительном направлении
        /// (от первого узла ветви ко второму по направлению слева направо).
        /// </summary>
        public const double HalfCapThickness = 2;

        /// <summary>
        /// Половинная длина колпачка стрелочки (длина катета двух равных прямоугольных треугольников в основании).
        /// </summary>
        public const double HalfCapLength = 2.5;

        /// <summary>
        /// Половинная длина хвоста стрелочки.
        /// </summary>
        public const double HalfArrowLength = 9;

        /// <summary>
        /// Половинная толщина хвоста стрелочки.
        /// </summary>
        public const double HalfArrowThickness = 0.75;

        /// <summary>
        /// Минимальный ненулевой поток.
        /// </summary>
        public const double MinNonZeroQ = 0.001;

        /// <summary>
        /// Геометрия стрелочки в абсолютных координатах.
        /// </summary>
        private static readonly StreamGeometry ArrowGeometry;
	
        #endregion

        #endregion


        #region Public Methods

		public sealed override double OrderIndex { get { return 3; } }

        /// <summary>
        /// The arrow points toward +Y: the shaft runs from -11.5 to 6.5 and the head tip is at
        /// 11.5, using 9 ± 2.5.
        /// </summary>
        static WaterflowDirectionTemplate()
        {
            ArrowGeometry = new StreamGeometry();
            using (var ctx = ArrowGeometry.Open())
            {
                // По вертикале 
                ctx.BeginFigure(new Point(-HalfCapThickness, HalfArrowLength - HalfCapLength), true, true);
                ctx.LineTo(new Point(0, HalfArrowLength + HalfCapLength), true, false);
                ctx.LineTo(new Point(HalfCapThickness, HalfArrowLength - HalfCapLength), true, false);
                ctx.LineTo(new Point(HalfArrowThickness, HalfArrowLength - HalfCapLength), true, false);
                ctx.LineTo(new Point(HalfArrowThickness, -HalfArrowLength - HalfCapLength), true, false);
                ctx.LineTo(new Point(-HalfArrowThickness, -HalfArrowLength - HalfCapLength), true, false);
                ctx.LineTo(new Point(-HalfArrowThickness, HalfArrowLength - HalfCapLength), true, false);
            }
            // Frozen geometry is immutable and can be shared across every render call.
            ArrowGeometry.Freeze();
        }
        

        /// <summary>
        /// Производит отрисовку расхода для ребра.
        /// </summary>
        /// <param name="rib">Ребро.</param>
        /// <param name="ctx">Контекст отрисовки.</param>
        public sealed override void Render(IRib rib, DrawingContext ctx)
        {
            if (rib == null) throw new ArgumentNullException("rib");
            if (ctx == null) throw new ArgumentNullException("ctx");
            if (!Scene.HasDisplayModeEnabled(DisplayWaterflowDirectionsMode.ModeId))
                return;
            RenderRibArrows(rib, ctx);
        }

        #endregion


        #region Private Methods

        /// <summary>
        /// Возвращает направление потока жидкости (за 1-ый/последий узел на ветви) в ветви.
        /// </summary>
        /// <param name="rib">Ветвь.</param>
        /// <returns>Направление потока жидкости</returns>
        private bool? WaterFlowDirection(IRib rib)
        {
            if (rib == null) throw new ArgumentNullException("rib");
            if (!RibProperties.HasWaterPipe(rib))
                return null;

            double waterFlow = RibProperties.WaterFlow(rib);

            // Flows with magnitude below 0.001 count as zero and get no arrow; the sign gives the
            // direction relative to the rib.
            return (Math.Abs(waterFlow) < MinNonZeroQ) ? (bool?)null : (waterFlow > 0);
        }

        /// <summary>
        /// Рисует стрелки на ветви.
        /// </summary>
        private void RenderRibArrows(IRib rib, DrawingContext ctx)
        {
            // направление потока жидкости по ветви: true - слева направо
            var direction = WaterFlowDirection(rib);

            // Если нет направления, то не надо рисовать ничего
            if (direction == null)
                return;


            IRibSegment ribSegment;

            for (int i = 0; i < rib.Segments.Count; i++)
            {
                ribSegment = rib.Segments[i];
                double arrowAngle;
                double segmentLength;

                // поворачиваем стрелку внутри ветви, если она идет справа налево
                arrowAngle = ((bool)direction) ? 0 : 180;
                arrowAngle += ribSegment.RotationAngle;
                segmentLength = ribSegment.Length;
                // Segments of 36 or less get no arrow, 36 to 360 get one arrow at the midpoint,
                // and longer ones get repeated arrows.
                if (segmentLength > HalfArrowLength * 4)
                {
                    if (segmentLength > HalfArrowLength * 40)
                    {
                        // The arrow spacing is 144 units. The segment is over 360, so at least two
                        // arrows are drawn and the division below never uses zero.
                        RenderManyArrows(ctx, ribSegment, HalfArrowLength * 16, arrowAngle, Colors.Blue, 1);
                    }
                    else // (segmentLength > HalfArrowLength * 4)
                    {
                        RenderArrow(ctx, 1, Colors.Blue, arrowAngle, ribSegment.MiddlePoint);
                    }
                }
            }
        }


        /// <summary>
        /// Добавляет несколько стрелочек в контекст.
        /// </summary>
        /// <param name="ctx">Контекст отрисовки.</param>
        /// <param name="arrowLength">Длина стрелки.</param>
        /// <param name="arrowAngle">Угол поворота стрелки.</param>
        /// <param name="arrowColor">Цвет стрелки.</param>
        /// <param name="arrowScale">Масштаб стрелки.</param>
        private void RenderManyArrows(DrawingContext ctx, IRibSegment ribSegment, double arrowLength, double arrowAngle, Color arrowColor, double arrowScale)
        {
            double length = ribSegment.Length;
            // The count is rounded down and the step is widened to fill the segment evenly. For
            // example, length 400 gives 2 arrows with a step of 200.
            var arrowCount = (int)(length / arrowLength);
            double step = length / arrowCount;
            Point location;
            for (int i = 0; i < arrowCount; ++i)
            {
                // The arrows sit at step midpoints, (i + 0.5) * step from the start node, so none
                // touches the segment ends.
                location = (ribSegment.FromNode.Location + ribSegment.NormalizedDirection() * step * (i + 0.5));
                RenderArrow(ctx, arrowScale, arrowColor, arrowAngle, location);
            }
        }


        /// <summary>
        /// Рисует стрелку в контексте.
        /// </summary>
        /// <param name="arrowScale">Масштаб стрелки.</param>
        /// <param name="arrowColor">Цвет стрелки.</param>
        /// <param name="arrowAngle">Угол поворота относительно левого верхнего угла окна.</param>
        /// <param name="location">Точка отрисовки.</param>
        private void RenderArrow(DrawingContext ctx, double arrowScale, Color arrowColor, double arrowAngle, Point location)
        {
            // The order is translate, then rotate, then scale, so the arrow rotates and scales
            // about its own origin at the given location.
            var translateTransform = new TranslateTransform(location.X, location.Y);
            translateTransform.Freeze();
            ctx.PushTransform(translateTransform);
            var rotateTransform = new RotateTransform(arrowAngle, 0, 0);
            rotateTransform.Freeze();
            ctx.PushTransform(rotateTransform);
            var scaleTransform = new ScaleTransform(arrowScale, arrowScale);
            scaleTransform.Freeze();
            ctx.PushTransform(scaleTransform);
            ctx.DrawGeometry(RenderCache.SolidColorBrush(arrowColor), RenderCache.Pen(RenderCache.SolidColorBrush(Colors.White), 0.5), ArrowGeometry);
            // Three pops match the three pushes above; leaving any would distort later drawing in
            // the context.
            ctx.Pop();
            ctx.Pop();
            ctx.Pop();
        }

        #endregion
    }
}
