/*
 * Pre-render step for rib borders: for ribs flagged HasDottedBorder, it swaps the border pen for a
 * dashed pen from the render cache that keeps the brush, thickness and both line caps. Its
 * OrderIndex is 1, against 2 for LayerColorRibBorderTemplate.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Windows.Media;


namespace BRASAREX
{
    class DottedRibBorderTemplate : RibBorderPreRenderTemplateBase
    {
        public override double OrderIndex
        {
            get { return 1; }
        }

        public override void Render(IRib rib, DrawingContext ctx)
        {
            if (rib == null)
                throw new ArgumentNullException("rib");

            if (ctx == null)
                throw new ArgumentNullException("ctx");

            // Ribs without the flag keep their pen; ctx is checked but not drawn on, since only
            // the pen changes.
            if (rib.HasDottedBorder)
                rib.BorderPen = IoC.RenderCache.Pen(rib.BorderPen.Brush,
                                                    rib.BorderPen.Thickness,
                                                    DashStyles.Dash,
                                                    rib.BorderPen.StartLineCap,
                                                    rib.BorderPen.EndLineCap);
        }
    }
}
