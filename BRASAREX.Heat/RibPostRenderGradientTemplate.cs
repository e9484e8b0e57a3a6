/*
 * Shared renderer that paints a rib as per-segment colour gradients built from a list of sampled
 * values. Render checks the heat-model view and the subclass's mode, then creates one
 * absolute-mapped brush per segment. PopulateGradientStops spreads the values evenly over the
 * rib's screen length, after which Render freezes the brushes and strokes each segment. Subclasses
 * supply the values, the value range, the colour scheme and the mode id, and
 * RibColorTemplate.ValueColor turns each value into a colour.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;
using System.Windows.Media;

namespace BRASAREX.Heat
{
    internal abstract class RibPostRenderGradientTemplate : RibPostRenderTemplateBase
    {
        public override double OrderIndex => -1.0;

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
            var result = new List<LinearGradientBrush>();
            foreach (var rs in rib.Segments)
            {
                result.Add(CreateGradientBrushForRibSegment(rs));
            }

            return result;
        }

        private void RenderSegmentGradients(IList<LinearGradientBrush> gradientBrushes, IRib rib, DrawingContext ctx)
        {
            for (var i = 0; i < rib.Segments.Count; i++)
            {
                var pen = RenderCache.Pen(gradientBrushes[i], rib.Thickness - rib.BorderThickness, PenLineCap.Round, PenLineCap.Round);
                var rs = rib.Segments[i];
                ctx.DrawLine(pen, rs.FromNode.Location, rs.ToNode.Location);
            }
        }

        /// <summary>
        /// Stops are added only where the colour changes, so a run of equal colours stays one solid
        /// stretch.
        /// </summary>
        protected void PopulateGradientStops(IList<LinearGradientBrush> gradientBrushes, IRib rib)
        {
            var maxGradientValue = MaxGradientValue;
            var minGradientValue = MinGradientValue;
            var colorSchema = ColorSchema;
            var valueList = ValueList(rib);

            // A null list leaves every brush without stops.
            if (valueList == null) return;
            var count = valueList.Count;
            var ribsCount = rib.Segments.Count;

            // Each sample covers an equal share of the rib's screen length, whatever the segment
            // boundaries.
            var pointLen = rib.ScreenLength() / count;
            var prevRibPosition = 0.0;

            for (int i = 0, j = 0; i < count && j < ribsCount;)
            {
                var iRibSegLen = rib.Segments[j].ScreenLength();
                var gradient = gradientBrushes[j];
                var val = valueList[i];
                var pointStartPos = pointLen * i;

                if (pointStartPos + pointLen <= prevRibPosition + iRibSegLen)
                {
                    var lastStop = gradient.GradientStops.LastOrDefault();
                    var color = RibColorTemplate.ValueColor(val, maxGradientValue, minGradientValue, colorSchema);

                    // On a colour change, the previous colour is pinned at the start of the
                    // previous sample and the new colour at the start of this sample, so the
                    // change blends over one sample width. Example: with pointLen 10 on the first
                    // segment, a change at i = 3 puts the old colour at 20 and the new one at 30,
                    // each divided by the segment length.
                    if (lastStop == null || lastStop.Color != color)
                    {
                        if (lastStop != null)
                        {
                            gradient.GradientStops.Add(new GradientStop() { Color = lastStop.Color, Offset = Math.Max(pointStartPos - pointLen - prevRibPosition, 0.0) / iRibSegLen });
                        }

                        gradient.GradientStops.Add(new GradientStop() { Color = color, Offset = Math.Max(pointStartPos - prevRibPosition, 0.0) / iRibSegLen });
                    }

                    ++i;
                }
                else
                {
                    // The sample crosses the segment end, so the segment closes with the sample's
                    // colour at 1.0 and i is kept. On the next segment the same sample is placed
                    // again, with its start clamped to offset 0.
                    gradient.GradientStops.Add(new GradientStop() { Color = RibColorTemplate.ValueColor(val, maxGradientValue, minGradientValue, colorSchema), Offset = 1.0d });
                    prevRibPosition += iRibSegLen;
                    ++j;
                }
            }
        }

        public override void Render(IRib rib, DrawingContext ctx)
        {
            if (rib == null) throw new ArgumentNullException(nameof(rib));
            if (ctx == null) throw new ArgumentNullException(nameof(ctx));

            if (!Scene.HasDisplayModeEnabled(HeatModelViewMode.ModeId))
            {
                return;
            }

            if (!HeatDisplayModeService.Default.DisplayModeIsEnabled(GradientModeId))
            {
                return;
            }

            // Brushes are created fresh on every call and index-aligned with rib.Segments, which
            // both PopulateGradientStops and RenderSegmentGradients rely on.
            var gradientBrushes = CreateGradientBrushes(rib);
            PopulateGradientStops(gradientBrushes, rib);

            foreach (var gradient in gradientBrushes)
            {
                gradient.Freeze();
            }

            RenderSegmentGradients(gradientBrushes, rib, ctx);
        }

        protected abstract double MaxGradientValue { get; }
        protected abstract double MinGradientValue { get; }
        protected abstract int ColorSchema { get; }
        protected abstract IList<float> ValueList(IRib rib);
        protected abstract Guid GradientModeId { get; }
    }
}
