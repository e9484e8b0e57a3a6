/*
 * Paints a rib's border pen in its painting position's background color when the
 * position-color-on-borders mode is on. Unlike the inner-rib template, it does not check the
 * link's color flag.
 */
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class PositionColorOnBordersTemplate : RibBorderPreRenderTemplateBase
    {
        public override double OrderIndex => 1;

        public override void Render(IRib rib, DrawingContext ctx)
        {
            var currentPosition = ErPlan.CurrentPosition;
            // Gives way to the emergency-plan coloring whenever that mode is on and a position is
            // selected.
            if (IoC.Scene.HasDisplayModeEnabled(ApplyingErPlanMode.ModeId) && currentPosition != null) return;
                      
            if (IoC.Scene.HasDisplayModeEnabled(DisplayPositionColorOnRibBordersMode.ModeId)) {

                var posRib = RibProperties.PaintingPosition(rib);
                if(posRib != null)
                {
                    var posColor = PositionProperties.Background(posRib);
                    var ribColor = IoC.RenderCache.SolidColorBrush(posColor, 1d);
                    rib.BorderPen = IoC.RenderCache.Pen(rib.BorderPen, ribColor);
                }
            }
        }
    }
}
