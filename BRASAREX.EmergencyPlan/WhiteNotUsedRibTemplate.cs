/*
 * For each rib marked as not used, replaces the inner pen with a white one. This is skipped when
 * the rib ignores color templates, when the white-contents mode is off, or when the plan shows
 * escapeways or rescue routes.
 */
using System.Windows.Media;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class WhiteNotUsedRibTemplate : RibPreRenderTemplateBase
    {
        public override double OrderIndex => double.MaxValue;

        public override void Render(IRib rib, DrawingContext ctx)
        {
            if (rib == null)
            {
                throw new System.ArgumentNullException(nameof(rib));
            }

            if (ctx == null)
            {
                throw new System.ArgumentNullException(nameof(ctx));
            }


            if (rib.IgnoresColorTemplates)
            {
                return;
            }


            if (!IoC.Scene.HasDisplayModeEnabled(DisplayWhiteContentsOnNotUsedRibsMode.ModeId))
            {
                return;
            }

            // ErPlanAlgorithm.Start sets Escapeways, so this template does nothing until the view
            // mode changes.
            if (ErPlan.ViewMode == ErPlan.ViewModes.Escapeways || ErPlan.ViewMode == ErPlan.ViewModes.RescueRoutes)
            {
                return;
            }

            if (RibProperties.IsNotUsed(rib))
            {
                rib.InnerPen = RenderCache.Pen(rib.InnerPen, RenderCache.SolidColorBrush(Colors.White, 1));
            }
        }
    }
}
