/*
 * Draws coloured inner lines along a rib after the rib itself is rendered: one for an air duct and
 * one for a water pipe, each shifted sideways by its own per-rib offset and shown only when its
 * display mode is on. Render picks the pen and offset and hands them to RenderInnerLine, which
 * walks the rib's segments. At the rib's first and last node it may shorten the line and add an
 * end cap through DrawFinalNode. A cap is skipped at a node where another adjacent rib is flagged
 * with ductwork or plumbing, or where the node's pipe type is set to something other than "0".
 */
namespace BRASAREX.FireProtection
{
    using BRASAREX.WelmeRen.Common;
    using BRASAREX.PipeProperties;
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;

    internal class FireProtectionTemplate : RibPostRenderTemplateBase
    {
        /// <summary>
        /// The stroke width of every inner line and every end cap: 0.2 mm converted to pixels once
        /// per template instance.
        /// </summary>
        public readonly double InnerLineThickness = Conversions.FromMmToPixel(0.2);

        /// <summary>
        /// Сделано для метода, без StreamGeometry будет странный разрыв лвевой стороны у геометрии
        /// к его подбору можно вернуться свойством OrderIndex (сейчас сдвигаем на 2)
        /// </summary>
        private StreamGeometry CreateFinalNodeGeometry(double offset, double ribWidth, double lineWidth)
        {
            StreamGeometry geom = new StreamGeometry();
            var w = ribWidth / 2;
            // Example: ribWidth 10, offset 2 and lineWidth 0.2 give w = 5 and innerWidth = 5 - 2 -
            // 0.2 = 2.8.
            var innerWidth = (ribWidth / 2) - (Math.Abs(offset)) - lineWidth;

            using (var ctx = geom.Open())
            {
                // The figure lies on the horizontal line y = offset. For a positive offset it runs
                // from -w to innerWidth (e.g. -5 to 2.8); for a negative offset it runs from
                // -innerWidth to w (e.g. -2.8 to 5).
                ctx.BeginFigure(new Point(-(offset > 0 ? w : innerWidth), offset), false, true);
                ctx.LineTo(new Point(offset > 0 ? innerWidth : w, offset), false, false);
            }

            // The geometry is frozen because the same instance is drawn repeatedly, for both ends
            // and under different transforms.
            geom.Freeze();

            return geom;
        }

        private void RenderInnerLine(IRib rib, DrawingContext dc, Pen pen, Color color, double offset)
        {
            // A rib with no segments draws nothing; the first-segment and last-segment logic below
            // needs at least one segment.
            if (rib.Segments.Count == 0)
            {
                return;
            }

            var segments = rib.Segments;

            // This is the width inside the two borders; e.g. Thickness 12 with BorderThickness 1
            // gives 10.
            double ribWidth = rib.Thickness - (2 * rib.BorderThickness);

            // Built once per call and reused at both ends, because only the translation and
            // rotation differ between caps.
            StreamGeometry finalNode = CreateFinalNodeGeometry(offset, ribWidth, InnerLineThickness);

            // True when no other rib at FromNode (the rib itself is excluded by Id) has
            // HasDuctwork or HasPlumbing equal to "true", ignoring case. When it is false, the
            // start of the line is neither trimmed nor capped.
            bool isDraw = !rib.FromNode.AdjacentRibs.Where(w => w.Id != rib.Id)
                                                   .Any(item => (!string.IsNullOrEmpty(item.CustomFields["HasDuctwork"]) &&
                                                              item.CustomFields["HasDuctwork"].Equals("true", StringComparison.InvariantCultureIgnoreCase)) ||

                                                              (!string.IsNullOrEmpty(item.CustomFields["HasPlumbing"]) &&
                                                               item.CustomFields["HasPlumbing"].Equals("true", StringComparison.InvariantCultureIgnoreCase)));

            // The same check for the ribs meeting at ToNode; it decides trimming and capping at
            // the rib's end.
            bool isDrawEnd = !rib.ToNode.AdjacentRibs.Where(w => w.Id != rib.Id)
                                                    .Any(item => (!string.IsNullOrEmpty(item.CustomFields["HasDuctwork"]) &&
                                                              item.CustomFields["HasDuctwork"].Equals("true", StringComparison.InvariantCultureIgnoreCase)) ||

                                                              (!string.IsNullOrEmpty(item.CustomFields["HasPlumbing"]) &&
                                                               item.CustomFields["HasPlumbing"].Equals("true", StringComparison.InvariantCultureIgnoreCase)));

            for (int i = 0; i < segments.Count; i++)
            {
                var segment = segments[i];

                // The segment's unit direction turned 90° and multiplied by offset moves the whole
                // line sideways; a negative offset puts it on the opposite side.
                Vector offsetVector = segment.NormalizedDirection().Turn90() * offset;

                // Opacity is pushed per segment and popped right after DrawLine, so the end caps
                // drawn afterwards are not faded by VisualOpacity.
                dc.PushOpacity(rib.VisualOpacity);

                // Рисовать начиная от центров узлов
                var startPoint = offsetVector + segment.FromNode.Location; 
                var endPoint = offsetVector + segment.ToNode.Location;

                bool isFinalNodeFromNode = false;
                bool isFinalNodeToNode = false;

                // Only the rib's first segment can be trimmed at the start, and only when the node
                // has no pipe type or has type "0".
                if (i == 0 & isDraw)
                {
                    if (string.IsNullOrEmpty(rib.FromNode.CustomFields["Pipe.NodeType"]) ||
                        rib.FromNode.CustomFields["Pipe.NodeType"].Equals("0"))
                    {
                        // The start moves along the segment past the node radius plus 3.3; e.g.
                        // radius 5 puts it 8.3 from the node centre.
                        startPoint = offsetVector + segment.FromNode.Location + segment.NormalizedDirection() * (segment.FromNode.Radius + 3.3);
                        isFinalNodeFromNode = true;
                    }
                }

                // Likewise, only the last segment can be trimmed at the end; with a single
                // segment, both checks apply to the same segment.
                if (i == segments.Count - 1 & isDrawEnd)
                {
                    if (string.IsNullOrEmpty(rib.ToNode.CustomFields["Pipe.NodeType"]) ||
                         rib.ToNode.CustomFields["Pipe.NodeType"].Equals("0"))
                    {
                        // The end moves back from ToNode by its radius plus 3.3.
                        endPoint = offsetVector + segment.ToNode.Location - segment.NormalizedDirection() * (segment.ToNode.Radius + 3.3);
                        isFinalNodeToNode = true;
                    }
                }

                dc.DrawLine(pen, startPoint, endPoint);
                dc.Pop();

                // Рисуем конец линии от узла в виде двух отрезков
                if (isFinalNodeFromNode)
                {
                    // The cap's anchor is not shifted by offsetVector, because the cap geometry
                    // already sits at y = offset and is rotated with the segment. The extra
                    // distance is 1.9 for a positive offset and 3.9 otherwise.
                    var finalLocationFrom = segment.FromNode.Location + (segment.NormalizedDirection() * (segment.FromNode.Radius + (offset > 0 ? 1.9 : 3.9)));

                    DrawFinalNode(finalLocationFrom, dc, segment, color, finalNode);
                }

                if (isFinalNodeToNode)
                {
                    // At the end node the distances swap to 4 for a positive offset and 2
                    // otherwise, measured back towards FromNode.
                    var finalLocationTo = segment.ToNode.Location - (segment.NormalizedDirection() * (segment.ToNode.Radius + (offset > 0 ? 4 : 2)));

                    DrawFinalNode(finalLocationTo, dc, segment, color, finalNode);
                }
            }
        }

        private void DrawFinalNode(Point location, DrawingContext ctx, IRibSegment segment, Color color, StreamGeometry finalNode)
        {
            TranslateTransform translateTransform = new TranslateTransform(location.X,
                                                                           location.Y);
            translateTransform.Freeze();

            // The transform pushed later is applied to the geometry first: the cap is rotated
            // about the origin, then moved to location.
            ctx.PushTransform(translateTransform);

            RotateTransform rotateTransform = new RotateTransform(angle: segment.RotationAngle,
                                                                  centerX: 0,
                                                                  centerY: 0);
            rotateTransform.Freeze();

            ctx.PushTransform(rotateTransform);

            // Рисуем геометрию в центре системы координат
            ctx.DrawGeometry(RenderCache.SolidColorBrush(Colors.Black, 1),
                             RenderCache.Pen(RenderCache.SolidColorBrush(color, 1),
                                             InnerLineThickness),
                             finalNode);

            // Pops must mirror the pushes in reverse order, or later drawing on this context would
            // inherit the transforms.
            ctx.Pop(); // Pop от RotateTransform
            ctx.Pop(); // Pop от TranslateTransform
        }

        /// <summary>
        /// This rendering is ordered by this value relative to other post-render templates; the
        /// comment on CreateFinalNodeGeometry ties it to the left-side gap.
        /// </summary>
        public override double OrderIndex => 2;

        public override void Render(IRib rib, DrawingContext ctx)
        {
            // The air-duct and water-pipe branches are independent, so a rib with both can show
            // two inner lines, each in its own colour and at its own offset.
            if (IoC.Scene.HasDisplayModeEnabled(DisplayDuctsMode.ModeId))
            {
                if (RibProperties.HasAirDuct(rib))
                {
                    Pen pen = RenderCache.Pen(RenderCache.SolidColorBrush(PipeOptions.Default.ColorAirDuct, 1),
                                              InnerLineThickness,
                                              PenLineCap.Round,
                                              PenLineCap.Round);

                    RenderInnerLine(rib, ctx, pen, PipeOptions.Default.ColorAirDuct, RibProperties.AirDuctOffset(rib));
                }
            }

            if (IoC.Scene.HasDisplayModeEnabled(DisplayPipesMode.ModeId))
            {
                if (RibProperties.HasWaterPipe(rib))
                {
                    Pen pen = RenderCache.Pen(RenderCache.SolidColorBrush(PipeOptions.Default.ColorWaterPipes, 1),
                                              InnerLineThickness,
                                              PenLineCap.Round,
                                              PenLineCap.Round);

                    RenderInnerLine(rib, ctx, pen, PipeOptions.Default.ColorWaterPipes, RibProperties.WaterPipeOffset(rib));
                }
            }
        }
    }
}
