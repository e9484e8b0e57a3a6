/*
 * Draws a rib's reserve escapeway after the rib itself, as a solid black line with a dashed yellow
 * line over it on each segment. It runs when ErPlanRibTemplate has set the rib's always-shown
 * flag, or when the reserve-escapeway display mode is on and the rib has reserved escapeways.
 */
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;
using System;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.EmergencyPlan
{
    class EscapewayTemplate : RibPostRenderTemplateBase
    {
        public override double OrderIndex => 4d;
        public override void Render(IRib rib, DrawingContext ctx)
        {
            if (rib == null) throw new ArgumentNullException(nameof(rib));
            if (ctx == null) throw new ArgumentNullException(nameof(ctx));
            if (!RibProperties.ReserveEscapewayAlwaysShown(rib))
            {
                if (!Scene.HasDisplayModeEnabled(DisplayReserveEscapewaysMode.ModeId) ||
                    !RibProperties.HasReservedEscapeways(rib))
                    return;
            }
            var drawWay = PositionOptions.Default.DrawEscapewaysInsideRibs;
            // Inside the rib the line is as wide as the rib; otherwise it is a 2-unit line placed
            // along the rib's side.
            var width = drawWay ? rib.Thickness : 2d;
            // Dash lengths are multiples of the pen width, so 20 / width keeps each dash and gap
            // 20 units long; for width 4 that is 5 × 4 = 20.
            var dashStyle = new DashStyle { Dashes = new DoubleCollection(new[] { 20 / width, 20 / width }) };
            dashStyle.Freeze();
            var ribBorderPen = RenderCache.Pen(
                RenderCache.SolidColorBrush(Colors.Black, rib.VisualOpacity), 
                width);
            var thickPen = RenderCache.Pen(
                RenderCache.SolidColorBrush(Colors.Yellow, rib.VisualOpacity), 
                width, 
                dashStyle);
            var segments = rib.Segments;
            for (var i = 0; i < rib.Segments.Count; i++)
            {
                var segment = segments[i];
                var shift = new Vector();
                if (!drawWay)
                {
                    // The segment direction is turned by Turn90, then normalized and scaled to
                    // half the rib thickness, moving the line from the centerline to the rib's
                    // edge.
                    shift = (segment.ToNode.Location - segment.FromNode.Location).Turn90();
                    shift.Normalize();
                    shift *= rib.Thickness / 2.0;
                }

                Point pt1 = Point.Add(segment.FromNode.Location, shift);
                Point pt2 = Point.Add(segment.ToNode.Location, shift);
                // Black is drawn first so the yellow dashes sit on it and the gaps show black.
                ctx.DrawLine(ribBorderPen, pt1, pt2);
                ctx.DrawLine(thickPen, pt1, pt2);
            }
        }
    }
}
