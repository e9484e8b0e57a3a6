/*
 * Draws each rib as coloured lines, one line per segment, where the colour runs along the rib
 * according to values a subclass supplies. Render checks both display modes, then builds one
 * absolute-mapped brush per segment. It fills their gradient stops by walking the value points and
 * the segments together, freezes the brushes, and draws each segment with its brush. Subclasses
 * provide the value range, the colour schema, the per-rib values and the mode id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    abstract class RibGradientTemplate : RibPostRenderTemplateBase
    {
        public override double OrderIndex
        {
            get { return -1; }
        }

        protected abstract double MaxGradientValue { get; }
        protected abstract double MinGradientValue { get; }
        protected abstract int ColorSchema { get; }
        protected abstract IList<Single> ValueList(IRib rib);
        protected abstract Guid GradientModeId { get; }

        /// <summary>
        /// Absolute mapping puts offsets 0 to 1 along the real line from FromNode to ToNode, so
        /// stop offsets are fractions of that segment's screen length.
        /// </summary>
        private LinearGradientBrush CreateGradientBrushForRibSegment(IRibSegment ribSegment)
        {
            return new LinearGradientBrush
            {
                MappingMode = BrushMappingMode.Absolute,
                StartPoint = ribSegment.FromNode.Location,
                EndPoint = ribSegment.ToNode.Location
            };
        }

        private IList<LinearGradientBrush> CreateGradientBrushes(IRib rib)
        {
            var gradientBrushes = new List<LinearGradientBrush>();

            foreach (var segment in rib.Segments)
            {
                gradientBrushes.Add(CreateGradientBrushForRibSegment(segment));
            }

            return gradientBrushes;
        }

        /// <summary>
        /// Brushes are matched to segments by index, so the list must hold one brush per segment in
        /// the same order, as CreateGradientBrushes builds it. The pen width is the rib thickness
        /// minus its border thickness.
        /// </summary>
        private void RenderSegmentGradients(IList<LinearGradientBrush> gradientBrushes, IRib rib, DrawingContext ctx)
        {
            for (int i = 0; i < rib.Segments.Count; i++)
            {
                var pen = RenderCache.Pen(gradientBrushes[i], rib.Thickness - rib.BorderThickness, PenLineCap.Round, PenLineCap.Round);
                var segment = rib.Segments[i];
                ctx.DrawLine(pen, segment.FromNode.Location, segment.ToNode.Location);
            }
        }

        /// <summary>
        /// Spreads the values evenly over the rib's screen length, one point per pointLength, and
        /// turns each into a colour stop on the segment that holds it. With an empty list the loop
        /// never runs and no stops are added.
        /// </summary>
        protected void PopulateGradientStops(IList<LinearGradientBrush> gradientBrushes, IRib rib)
        {
            double maxValue = MaxGradientValue;
            double minValue = MinGradientValue;
            int gradientColorSchema = ColorSchema;
            var valueList = ValueList(rib);
            if (valueList == null)
            {
                return;
            }

            var pointNum = valueList.Count;
            var segmentNum = rib.Segments.Count;
            var pointLength = rib.ScreenLength() / pointNum;
            var ribPassedLength = 0.0;

            // The loop advances i while point i ends inside segment j, and advances j otherwise.
            // Example: rib length 100 with 4 values gives pointLength 25; for segments 60 and 40,
            // points 0 and 1 land on segment 0. Point 2 (50 to 75) closes segment 0 with a stop at
            // offset 1 and moves on to segment 1. There it starts at offset max(50-60,0)/40 = 0,
            // and point 3 sits at (75-60)/40 = 0.375.
            for (int i = 0, j = 0; i < pointNum && j < segmentNum; )
            {
                var segmentLength = rib.Segments[j].ScreenLength();
                var gradientBrush = gradientBrushes[j];
                var pointValue = valueList[i];
                var pointPos = pointLength*i;

                if (pointPos + pointLength <= ribPassedLength + segmentLength)
                {
                    var lastStop = gradientBrush.GradientStops.LastOrDefault();
                    var color = RibColorTemplate.ValueColor(pointValue, maxValue, minValue, gradientColorSchema);

                    // A stop is added only for the first point or when the colour changes, so runs
                    // of equal colour share one stop.
                    if (lastStop == null || lastStop.Color != color)
                    {
                        // This repeats the previous colour at the start of the point before, so
                        // the blend to the new colour spans only that one point length.
                        if (lastStop != null)
                        {
                            gradientBrush.GradientStops.Add(new GradientStop
                            {
                                Color = lastStop.Color,
                                Offset = Math.Max(pointPos - pointLength - ribPassedLength, 0)/segmentLength
                            });
                        }

                        gradientBrush.GradientStops.Add(new GradientStop
                        {
                            Color = color,
                            Offset = Math.Max(pointPos - ribPassedLength, 0) / segmentLength
                        });
                    }

                    ++i;
                }
                else
                {
                    // The point spills past this segment, so the segment ends at offset 1 in that
                    // point's colour. Point i is not consumed and is placed again on the next
                    // segment.
                    gradientBrush.GradientStops.Add(new GradientStop
                    {
                        Color = RibColorTemplate.ValueColor(pointValue, maxValue, minValue, gradientColorSchema),
                        Offset = 1
                    });
                    ribPassedLength += segmentLength;
                    ++j;
                }
            }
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

            if (!Scene.HasDisplayModeEnabled(HeatModelViewMode.ModeId))
            {
                return;
            }
            if (!HeatDisplayModeService.Default.DisplayModeIsEnabled(GradientModeId))
            {
                return;
            }

            var gradientBrushes = CreateGradientBrushes(rib);
            // Stops must be added before Freeze, because a frozen brush can no longer be changed.
            PopulateGradientStops(gradientBrushes, rib);

            foreach (var gradientBrush in gradientBrushes)
            {
                gradientBrush.Freeze();
            }

            RenderSegmentGradients(gradientBrushes, rib, ctx);
        }
    }
}
