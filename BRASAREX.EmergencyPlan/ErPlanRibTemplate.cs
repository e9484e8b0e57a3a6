/*
 * Recolors a rib's inner pen before it is drawn, but only when the emergency-plan display mode is
 * on and a position is selected. A rib linked to the selected position turns red. In escapeway
 * view, an escapeway rib of that position turns green instead, and a reserve escapeway sets the
 * rib flag that EscapewayTemplate reads to draw it. In rescue-route view, a rib on the chosen
 * rescue party's route takes that party's color.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Linq;
using System.Windows.Media;

namespace BRASAREX.EmergencyPlan
{
    internal class ErPlanRibTemplate : RibPreRenderTemplateBase
    {
        public const double MinimumOpacity = 0.2;

        private bool ViewEscapeRibsModeEnabled => ErPlan.ViewMode == ErPlan.ViewModes.Escapeways;

        private bool ViewRescueRoutesModeEnabled => ErPlan.ViewMode == ErPlan.ViewModes.RescueRoutes;

        public override double OrderIndex => 10;

        public override void Render(IRib rib, DrawingContext ctx)
        {
            if (rib == null) throw new ArgumentNullException(nameof(rib));
            if (ctx == null) throw new ArgumentNullException(nameof(ctx));
            if (rib.IgnoresColorTemplates) return;
            if (!Scene.HasDisplayModeEnabled(ApplyingErPlanMode.ModeId)) return;

            var selectedPosition = ErPlan.CurrentPosition;
            if (selectedPosition == null) return;

            var itIsPosition = PositionProperties.Ribs(selectedPosition)
                     .Any(l => l.RibId == rib.Id && l.Position.Id == selectedPosition.Id);

            var escapeWay = PositionProperties.Escapeways(selectedPosition)
                .FirstOrDefault(l => l.RibId == rib.Id && l.Position.Id == selectedPosition.Id);

            // Reset on each pass that gets past the early returns, so the flag reflects only the
            // current selection and view mode.
            RibProperties.SetReserveEscapewayAlwaysShown(rib, false);

            if (itIsPosition)
                rib.InnerPen = RenderCache.Pen(rib.InnerPen, RenderCache.SolidColorBrush(StandardColors.DesignerRed, 1.0));

            // When escapeway view is on but the rib is no escapeway, control falls to the
            // rescue-route check, which is false because only one view mode is set at a time.
            if (ViewEscapeRibsModeEnabled && escapeWay != null )
            {
                rib.InnerPen = RenderCache.Pen(rib.InnerPen, RenderCache.SolidColorBrush(Colors.Green, 1));
                if (escapeWay.IsReserve)
                    RibProperties.SetReserveEscapewayAlwaysShown(rib, true);
            }
             
            else if (ViewRescueRoutesModeEnabled)
            {
                var rescueParty = ErPlan.RescuePartyId;
                if (rescueParty == null) return;
                var rsRoute = PositionProperties.RescueRoutes(selectedPosition)
                .FirstOrDefault(w => w.RibId == rib.Id && w.RescuePartyId == rescueParty);
                // A rib that is not on the selected party's route keeps whatever pen the position
                // check gave it.
                if (rsRoute == null) return;
                var rs = RescuePartyService.Default.RescueParty(rsRoute.RescuePartyId);
                // A party id that the service cannot resolve still gets a visible route, drawn in
                // black.
                var color = rs == null ? Colors.Black : rs.Color;
                rib.InnerPen = RenderCache.Pen(rib.InnerPen, RenderCache.SolidColorBrush(color, 1));
            }
        }
    }
}
