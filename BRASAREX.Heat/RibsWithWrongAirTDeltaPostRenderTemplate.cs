/*
 * Post-render step that works only while the wrong air temperature delta display mode is on. It
 * outlines each rib that fails the air temperature delta check by drawing every segment with a
 * semi-transparent red pen, four units wider than the rib, with round caps.
 */
using System;
using System.Collections.Generic;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System.Windows.Media;

namespace BRASAREX.Heat
{
    class RibsWithWrongAirTDeltaPostRenderTemplate : RibPostRenderTemplateBase
    {
        public override double OrderIndex { get { return 1000; } }

        public override void Render(IRib rib, DrawingContext ctx)
        {
            if (rib == null)
                throw new ArgumentNullException("rib");
            if (ctx == null)
                throw new ArgumentNullException("ctx");

            if (!Scene.HasDisplayModeEnabled(DisplayRibsWithWrongAirTDeltaMode.ModeId))
                return;

            if (!RibHeatProperties.AirTDeltaIsCorrect(rib))
                HighlightRib(rib, ctx);
        }

        private void HighlightRib(IRib rib, DrawingContext ctx)
        {
            // One pen from the render cache is shared by all segments of the rib. Its 0.6 opacity
            // leaves the rib underneath visible.
            Pen pen = RenderCache.Pen(RenderCache.SolidColorBrush(StandardColors.DesignerRed, 0.6), rib.Thickness + 4, PenLineCap.Round, PenLineCap.Round);

            IList<IRibSegment> segments = rib.Segments;
            for (int i = 0, c = segments.Count; i < c; i++)
            {
                IRibSegment seg = segments[i];
                ctx.DrawLine(pen, seg.FromNode.Location, seg.ToNode.Location);
            }
        }
    }
}
