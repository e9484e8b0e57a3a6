/*
 * Pre-render step that recolors a rib's border pen with its layer's color when the
 * layer-color-on-borders mode is enabled. Ribs without a layer or with IgnoresColorTemplates set
 * keep their pen.
 */
using BRASAREX.WelmeRen.Common;
using System.Windows.Media;


namespace BRASAREX
{
    class LayerColorRibBorderTemplate : RibBorderPreRenderTemplateBase
    {
        public override double OrderIndex
        {
            get { return 2; }
        }

        public override void Render(IRib rib, DrawingContext ctx)
        {
            // Tested first so rib.Layer.Color below is never read through a null layer.
            if (rib.Layer == null)
                return;

            if (rib.IgnoresColorTemplates)
                return;

            if (IoC.Scene.HasDisplayModeEnabled(DisplayLayerColorOnRibBordersMode.ModeId))
                rib.BorderPen = IoC.RenderCache.Pen(rib.BorderPen, IoC.RenderCache.SolidColorBrush(rib.Layer.Color));
        }
    }
}
