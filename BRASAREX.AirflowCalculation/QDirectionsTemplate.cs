/*
 * Draws airflow direction arrows on each rib when the airflow directions display mode is on.
 * RenderRibArrows picks the color from the rib's airflow type and the direction from the sign of
 * TgdQ. It then walks the rib's segments, putting one arrow at the middle of a medium segment or
 * several evenly spaced arrows along a long one. Every arrow is the same frozen geometry, placed
 * by RenderArrow through pushed transforms.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    class QDirectionsTemplate : RibPostRenderTemplateBase
    {
        public const double HalfCapThickness = 2;
        public const double HalfCapLength = 2.5;
        public const double HalfArrowLength = 9;
        public const double HalfArrowThickness = 0.75;

        /// <summary>
        /// Arrow shape in local units pointing along +Y: a 1.5-wide shaft from y = -11.5 to 6.5 and
        /// a 4-wide head from 6.5 to the tip at 11.5, built once in the static constructor and
        /// shared by all instances.
        /// </summary>
        private static readonly StreamGeometry ArrowGeometry;


        public readonly Guid HeatModelViewModeId = new Guid("627d0ce7-2eb4-459e-b136-4b38f722a9bb");

        public override double OrderIndex
        { get { return 3; } }

        static QDirectionsTemplate()
        {

            ArrowGeometry = new StreamGeometry();
            using (var ctx = ArrowGeometry.Open())
            {
                ctx.BeginFigure(new Point(-HalfCapThickness, HalfArrowLength - HalfCapLength), isFilled: true, isClosed: true);
                ctx.LineTo(new Point(0, HalfArrowLength + HalfCapLength), isStroked: true, isSmoothJoin: false);
                ctx.LineTo(new Point(HalfCapThickness, HalfArrowLength - HalfCapLength), isStroked: true, isSmoothJoin: false);
                ctx.LineTo(new Point(HalfArrowThickness, HalfArrowLength - HalfCapLength), isStroked: true, isSmoothJoin: false);
                ctx.LineTo(new Point(HalfArrowThickness, -(HalfArrowLength + HalfCapLength)), isStroked: true, isSmoothJoin: false);
                ctx.LineTo(new Point(-HalfArrowThickness, -(HalfArrowLength + HalfCapLength)), isStroked: true, isSmoothJoin: false);
                ctx.LineTo(new Point(-HalfArrowThickness, HalfArrowLength - HalfCapLength), isStroked: true, isSmoothJoin: false);
            }
            ArrowGeometry.Freeze();
        }


        public override void Render(IRib rib, DrawingContext ctx)
        {
            if (rib == null)
            {
                throw new ArgumentNullException("rib");
            }
            if (ctx == null)
            {
                throw new ArgumentNullException("ctx");
            }
            if (!Scene.HasDisplayModeEnabled(DisplayAirflowDirectionsMode.ModeId))
            {
                return;
            }

            RenderRibArrows(rib, ctx);
        }


        /// <summary>
        /// Направление воздушного потока в выработке по отношению к направлению от её первого узла к второму (если значение не определено, возвращает null)
        /// </summary>
        private static bool? RibAirFlowDirection(IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException("rib");
            }
            var delta = RibProperties.TgdQ(rib);
            // When the formatted display string for the flow is null or empty, no direction is
            // reported and RenderRibArrows draws nothing for this rib.
            if (string.IsNullOrEmpty(IoC.UnitDisplayValueStr(AirQQuantity.IdValue, delta, false, true)))
            {
                return null;
            }
            return delta.CompareTo(0.0) > 0;
        }


        private void RenderRibArrows(IRib rib, DrawingContext ctx)
        {
            var arrowScale = AirOptions.Default.AirDirectionArrowSize;
            var arrowColor = RibProperties.AirflowType(rib) == AirflowTypes.Fresh ? Colors.Blue : Colors.Red;

            bool? ribAirFlowDirection = RibAirFlowDirection(rib);
            if (ribAirFlowDirection == null)
            {
                return;
            }

            var segments = rib.Segments;
            for (int i = 0; i < segments.Count; i++)
            {
                var seg = segments[i];
                var angle = (ribAirFlowDirection == true ? 0 : 180) + seg.RotationAngle;
                var segmentLen = seg.Length;
                // Thresholds scale with arrow size. At scale 1, a segment of 36 or less gets no
                // arrow, one up to 360 gets a single arrow at its middle point, and a longer one
                // gets arrows about every 144.
                if (segmentLen <= 360 * arrowScale)
                {
                    if (segmentLen <= 36 * arrowScale)
                    {
                        continue;//слишком маленький сегмент, чтобы рисовать стрелки
                    }
                    RenderArrow(ctx, arrowScale, arrowColor, angle, seg.MiddlePoint);
                    continue;
                }
                RenderManyArrows(ctx, seg, arrowLength: 144 * arrowScale, arrowAngle: angle, arrowColor: arrowColor, arrowScale: arrowScale);
            }
        }

        private void RenderManyArrows(DrawingContext ctx, IRibSegment ribSegment, double arrowLength, double arrowAngle, Color arrowColor, double arrowScale)
        {
            var totalLen = ribSegment.Length;
            // The count is truncated and the segment is split into that many equal slices, with
            // one arrow centred in each. A 1000-long segment at scale 1 gives 6 arrows spaced
            // 166.7 apart, the first 83.3 from FromNode. Callers pass only segments longer than
            // 2.5 arrow lengths, so with a positive scale the count is at least 2 and never zero.
            var arrowCnt = (int)(totalLen / arrowLength);
            var effectiveLen = totalLen / arrowCnt;

            for (int i = 0; i < arrowCnt; i++)
            {
                var location = ribSegment.FromNode.Location + (ribSegment.NormalizedDirection() * effectiveLen * (i + 0.5));
                RenderArrow(ctx, arrowScale, arrowColor, arrowAngle, location);
            }
        }


        private void RenderArrow(DrawingContext ctx, double arrowScale, Color arrowColor, double arrowAngle, Point location)
        {
            var transf1 = new TranslateTransform(location.X, location.Y);
            transf1.Freeze();

            var transf2 = new RotateTransform(arrowAngle, 0.0, 0.0);
            transf2.Freeze();

            var transf3 = new ScaleTransform(arrowScale, arrowScale);
            transf3.Freeze();

            // Pushed transforms reach the geometry in reverse order: it is scaled first, then
            // rotated about its own origin, then moved to location, so the scale does not shift
            // the location.
            ctx.PushTransform(transf1);
            ctx.PushTransform(transf2);
            ctx.PushTransform(transf3);

            ctx.DrawGeometry(
                RenderCache.SolidColorBrush(arrowColor, 1.0), RenderCache.Pen(RenderCache.SolidColorBrush(Colors.White, 1.0), 0.5),
                ArrowGeometry);

            // Three pops match the three pushes; leaving one out would carry the transform into
            // whatever is drawn next on this context.
            ctx.Pop();
            ctx.Pop();
            ctx.Pop();
        }
    }
}
