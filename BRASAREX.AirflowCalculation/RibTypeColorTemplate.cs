/*
 * Tints a rib's inner pen with the color of its rib type when the rib type color display mode is
 * on. Ribs that ignore color templates, have no type id, or whose type RibTypeService cannot find
 * keep their pen.
 */
using System.Windows;
using System.Windows.Media;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    internal class RibTypeColorTemplate : RibPreRenderTemplateBase
    {

        public override double OrderIndex
        { get { return 2.0; } }


        public override void Render(IRib rib, DrawingContext ctx)
        {
            if (rib.IgnoresColorTemplates)
            {
                return;
            }
            if (!IoC.Scene.HasDisplayModeEnabled(DisplayRibTypeColorMode.ModeId))
            {
                return;
            }
            var ribTypeId = RibProperties.RibTypeId(rib);
            var ribType = ribTypeId != null ? RibTypeService.Default.FindRibType(ribTypeId.Value) : null;
            if (ribType == null)
            {
                return;
            }

            // The new pen comes from RenderCache, built from the current InnerPen and a solid
            // brush of the type color.
            rib.InnerPen = RenderCache.Pen(rib.InnerPen, RenderCache.SolidColorBrush(ribType.Color, 1.0));
        }
    }
}
