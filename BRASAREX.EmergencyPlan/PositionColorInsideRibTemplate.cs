/*
 * Paints a rib's inner pen in its painting position's background color when the
 * position-color-on-ribs mode is on and that position's link to this rib has HasPositionColor set.
 */
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class PositionColorInsideRibTemplate : RibPreRenderTemplateBase
    {
        public override double OrderIndex => 10;

        public override void Render(IRib rib, DrawingContext ctx)
        {
            if (rib.IgnoresColorTemplates) return;
            var currentPosition = ErPlan.CurrentPosition;
            // While the emergency-plan mode has a selected position, ErPlanRibTemplate colors ribs
            // instead, so this template does nothing.
            if (Scene.HasDisplayModeEnabled(ApplyingErPlanMode.ModeId) && currentPosition != null) return;

            if (Scene.HasDisplayModeEnabled(DisplayPositionColorOnRibsMode.ModeId)) {

                var posRib = RibProperties.PaintingPosition(rib);
                // Without a link from the position back to this rib, or with its color flag off,
                // the rib keeps its current pen.
                if (posRib != null && PositionProperties.Rib(posRib, rib.Id) != null && PositionProperties.Rib(posRib, rib.Id).HasPositionColor)
                {
                    var posColor = PositionProperties.Background(posRib);
                    var ribColor = RenderCache.SolidColorBrush(posColor, 1d);
                    rib.InnerPen = RenderCache.Pen(rib.InnerPen, ribColor);
                }               
            }
        }
    }
}
