/*
 * Colours a rib by frostbite risk in heat-model view. Render turns each temperature sample for the
 * current time, together with the rib's air velocity, into a frostbite index and then into a band
 * colour. It spreads the samples evenly along the rib's screen length, using one absolute-mapped
 * gradient brush per segment. The brushes are then frozen and drawn as round-capped lines over
 * each segment. Nothing is drawn unless both the heat-model view and the frostbite display mode
 * are on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;
using System.Windows.Media;

namespace BRASAREX.Heat
{
    internal class RibHeatFrostbiteRisksTemplate : RibPostRenderTemplateBase
    {
        public override double OrderIndex => -1.0;

        /// <summary>
        /// Returns the colour of the first band in FrostbiteRisks whose lower bound (inclusive) and
        /// upper bound (exclusive) enclose the index, where a missing bound counts as open. With no
        /// match the segment is transparent.
        /// </summary>
        private static Color GetRibSegmentColor(double frostbiteIndex)
        {
            foreach (var ci in HeatPhysicsHelper.FrostbiteRisks)
            {
                if (ci.MinBoundaryValue.HasValue && frostbiteIndex.CompareTo(ci.MinBoundaryValue.Value) < 0) continue;

                if (ci.MaxBoundaryValue.HasValue && frostbiteIndex.CompareTo(ci.MaxBoundaryValue.Value) >= 0) continue;

                return ci.Color;
            }

            return Colors.Transparent;
        }

        /// <summary>
        /// Absolute mapping makes offset 0 the segment's FromNode and offset 1 its ToNode, in
        /// drawing coordinates.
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

        public override void Render(IRib rib, DrawingContext ctx)
        {
            if (rib == null) throw new ArgumentNullException(nameof(rib));
            if (ctx == null) throw new ArgumentNullException(nameof(ctx));

            if (!Scene.HasDisplayModeEnabled(HeatModelViewMode.ModeId)) return;
            if (!HeatDisplayModeService.Default.DisplayModeIsEnabled(DisplayFrostbiteRisksMode.ModeId)) return;

            var heatModel = HeatModelResults.CurrentHeatModel;
            if (heatModel == null) return;

            if (!heatModel.Data.ContainsKey(rib.Id)) return;

            var data = heatModel.Data[rib.Id];
            if (!HeatModelResults.CurrentTime.HasValue) return;

            // Brushes are index-aligned with rib.Segments; the loop below and
            // RenderSegmentGradients rely on that.
            var gradientBrushes = CreateGradientBrushes(rib);

            var item = data.ForTime(HeatModelResults.CurrentTime.Value);
            var airVelocity = RibProperties.TgdAirVelocity(rib);
            var colors = item.Temperature
                .Select(temperature => HeatPhysicsHelper.FrostbiteIndex(temperature, airVelocity))
                .Select(GetRibSegmentColor)
                .ToList();

            var count = colors.Count;
            var ribsCount = rib.Segments.Count;

            // Each sample gets an equal share of the rib, so a 100-unit rib with 4 samples gives
            // pointLen 25.
            var pointLen = rib.ScreenLength() / count;
            var prevRibPosition = 0.0;

            // i walks samples and j walks segments. Each pass either finishes sample i inside
            // segment j, or closes segment j at offset 1.0 and carries the same sample into the
            // next segment.
            for (int i = 0, j = 0; i < count && j < ribsCount; )
            {
                var iRibSegLen = rib.Segments[j].ScreenLength();
                var gradient = gradientBrushes[j];
                var color = colors[i];
                var pointStartPos = pointLen * i;

                // Stops at the start and end of the point give each colour a solid band.
                // Example: pointLen 10 and i = 3 on the first segment put stops at 30 and 40
                // divided by the segment length.
                gradient.GradientStops.Add(new GradientStop() { Color = color, Offset = Math.Max(pointStartPos - prevRibPosition, 0.0) / iRibSegLen });

                if (pointStartPos + pointLen <= prevRibPosition + iRibSegLen)
                {
                    gradient.GradientStops.Add(new GradientStop() { Color = color, Offset = Math.Max(pointStartPos + pointLen - prevRibPosition, 0.0) / iRibSegLen });

                    ++i;
                }
                else
                {
                    // Example: segments of 60 and 40 with pointLen 25. Sample 2 spans 50 to 75, so
                    // segment 0 gets stops at 50/60 and 1.0. On segment 1, with prevRibPosition
                    // 60, the sample's start clamps to 0 and it ends at 15/40.
                    gradient.GradientStops.Add(new GradientStop() { Color = color, Offset = 1.0 });
                    prevRibPosition += iRibSegLen;
                    ++j;
                }
            }

            // Frozen only after every stop is added, since a frozen brush cannot take more stops.
            foreach (var gradient in gradientBrushes)
            {
                gradient.Freeze();
            }

            RenderSegmentGradients(gradientBrushes, rib, ctx);
        }
    }
}
