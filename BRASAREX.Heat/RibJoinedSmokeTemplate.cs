/*
 * Post-render templates that paint heat model results for the current time over each rib. The
 * smoke template draws a wide gradient line per segment: gray where the rib's gas samples are
 * positive, transparent elsewhere. It maps evenly spaced samples along the rib's screen length
 * onto the segments. The air temperature template only supplies the current model's temperature
 * samples, tolerable range and colour scheme to its gradient base, with fallbacks when no model is
 * current.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.Heat
{
    class RibSmokeTemplate : RibPostRenderTemplateBase
    {
        public override double OrderIndex { get { return 1000; } }
        private LinearGradientBrush CreateGradientBrushForRibSegment(IRibSegment ribSegment)
        {            
            // Absolute mapping makes offsets 0 and 1 fall on the segment's from and to nodes in
            // drawing coordinates.
            var gradientBrush = new LinearGradientBrush
            {
                MappingMode = BrushMappingMode.Absolute,
                StartPoint = ribSegment.FromNode.Location,
                EndPoint = ribSegment.ToNode.Location,
                Opacity = 0.7
            };

            return gradientBrush;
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

        public override void Render(IRib rib, DrawingContext ctx)
        {
            if (rib == null)
                throw new ArgumentNullException("rib");
            if (ctx == null)
                throw new ArgumentNullException("ctx");

            // Smoke is drawn only when both the scene's heat model view mode and the service's
            // smoke mode are on, this rib has results, and a current time is set.
            if (!Scene.HasDisplayModeEnabled(HeatModelViewMode.ModeId))
                return;
            if (!HeatDisplayModeService.Default.DisplayModeIsEnabled(DisplaySmokeMode.ModeId))
                return;

            var heatModel = HeatModelResults.CurrentHeatModel;
            if (heatModel == null || !heatModel.Data.ContainsKey(rib.Id))
                return;

            RibModelDataList modelData = heatModel.Data[rib.Id];
            if (!HeatModelResults.CurrentTime.HasValue)
                return;
            IList<float> gasConcentration = modelData.ForTime(HeatModelResults.CurrentTime.Value).GasConcentration;

            // This return matters because PopulateGradientStops divides the rib's screen length by
            // the sample count.
            if(gasConcentration == null || gasConcentration.Count == 0)
                return;

            IList<LinearGradientBrush> gradientBrushes = CreateGradientBrushes(rib);

            PopulateGradientStops(gradientBrushes, rib);

            foreach (var brush in gradientBrushes)
            {
                brush.Freeze();
            }

            RenderSegmentGradients(gradientBrushes, rib, ctx);
        }

        /// <summary>
        /// Any positive concentration gives the same gray, so the size of the value never changes
        /// the colour.
        /// </summary>
        private Color GasColor(double gasConcentration)
        {
            if (gasConcentration > 0)
                return Colors.Gray;
            return Colors.Transparent;
        }

        /// <summary>
        /// Walks the gas samples and the segments in step. Sample g covers screen distance g·step
        /// to (g+1)·step, and _x is where segment s starts. A sample that ends inside the current
        /// segment adds a stop at its start, unless its colour equals the previous stop. A sample
        /// that crosses the segment's end closes that segment with an offset-1 stop in its colour,
        /// then continues on the next segment.
        /// </summary>
        private void PopulateGradientStops(IList<LinearGradientBrush> gradientBrushes, IRib rib)
        {
            var heatModel = HeatModelResults.CurrentHeatModel;
            if (heatModel == null)
                return;

            if (!heatModel.Data.ContainsKey(rib.Id))
                return;
            RibModelDataList modelData = heatModel.Data[rib.Id];
            if (!HeatModelResults.CurrentTime.HasValue)
                return;
            IList<float> gasConcentration = modelData.ForTime(HeatModelResults.CurrentTime.Value).GasConcentration;

            int gasConcentrationCount = gasConcentration.Count;
            int segmentCount = rib.Segments.Count;

            double stepLength = rib.ScreenLength() / gasConcentrationCount;

            double _x = 0;
            int g = 0, s = 0;
            while (g < gasConcentrationCount && s < segmentCount)
            {
                double lenOnScreen = rib.Segments[s].ScreenLength();
                LinearGradientBrush gradientBrush = gradientBrushes[s];
                float val = gasConcentration[g];

                double gStart = stepLength * g;
                // Example: a rib of length 100 with 4 samples (step 25) and segments of 60 and 40.
                // Segment 0 gets stops at 0 and 25/60. Sample 2 crosses 60, so segment 0 ends with
                // its colour at offset 1. Segment 1 then gets stops at 0, clamped by Math.Max, and
                // at 15/40.
                if (gStart + stepLength <= _x + lenOnScreen)
                {
                    var stop = gradientBrush.GradientStops.LastOrDefault();
                    var color = GasColor(val);
                    if (stop == null || stop.Color != color)
                    {
                        gradientBrush.GradientStops.Add(new GradientStop
                        {
                            Color = color,
                            Offset = Math.Max(gStart - _x, 0) / lenOnScreen
                        });
                    }

                    g++;
                }
                else
                {
                    gradientBrush.GradientStops.Add(new GradientStop
                    {
                        Color = GasColor(val),
                        Offset = 1
                    });

                    _x += lenOnScreen;
                    s++;
                }
            }  
        }

        private void RenderSegmentGradients(IList<LinearGradientBrush> gradientBrushes, IRib rib, DrawingContext ctx)
        {
            for(int i = 0; i < rib.Segments.Count; i++)
	        {
                var brush = gradientBrushes[i];
                // Brush i belongs to segment i because CreateGradientBrushes built one brush per
                // segment in the same order. The pen is five units wider than the rib.
                var pen = RenderCache.Pen(brush, rib.Thickness + 5, PenLineCap.Round, PenLineCap.Round);

                IRibSegment seg = rib.Segments[i];

                ctx.DrawLine(pen, seg.FromNode.Location, seg.ToNode.Location);
	        }
        }
    }

    class RibAirTGradientTemplate : RibPostRenderGradientTemplate
    {
        /// <summary>
        /// Without a current model, the range falls back to 0 to 100 and the colour scheme to 0.
        /// </summary>
        protected override double MaxGradientValue
        {
            get
            {
                var model = HeatModelResults.CurrentHeatModel;
                return model != null ? model.MaxTolerableAirT : 100;
            }
        }

        protected override double MinGradientValue
        {
            get
            {
                var model = HeatModelResults.CurrentHeatModel;
                return model != null ? model.MinTolerableAirT : 0;
            }
        }

        protected override int ColorSchema
        {
            get
            {
                var model = HeatModelResults.CurrentHeatModel;
                return model != null ? model.AirTColorSchema : 0;
            }
        }

        /// <summary>
        /// Returns null when there is no current model, no data for this rib, or no current time.
        /// </summary>
        protected override IList<float> ValueList(IRib rib)
        {
            var heatModel = HeatModelResults.CurrentHeatModel;
            if (heatModel == null)
                return null;

            if (!heatModel.Data.ContainsKey(rib.Id))
                return null;

            RibModelDataList modelData = heatModel.Data[rib.Id];
            if (!HeatModelResults.CurrentTime.HasValue)
                return null;
            return modelData.ForTime(HeatModelResults.CurrentTime.Value).Temperature;
            }


        protected override Guid GradientModeId
        {
            get { return DisplayAirTMode.ModeId; }
        }
    }
}
