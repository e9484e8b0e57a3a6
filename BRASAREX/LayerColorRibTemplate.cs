namespace BRASAREX
{
    using System;
    using BRASAREX.WelmeRen.Common;
    using System.Windows.Media;
    using NLog;

    /// <summary>
    /// Defines the <see cref="LayerColorRibTemplate"/> class.
    /// </summary>
    internal class LayerColorRibTemplate : RibPreRenderTemplateBase
    {
        /// <summary>
        /// Gets the pre-rendering order index (smaller values are pre-rendered first).
        /// </summary>
        public override double OrderIndex => 1;

        /// <summary>
        /// Pre-renders this instance.
        /// </summary>
        /// <param name="rib">The rib.</param>
        /// <param name="ctx">The context.</param>
        public override void Render(IRib rib, DrawingContext ctx)
        {
            // Ribs with no layer have no layer colour to apply, so the inner pen is left as it is.
            if (rib.Layer == null) return;

            // Ribs that opt out of colour templates keep their own pen even when the layer colour
            // mode is on.
            if (rib.IgnoresColorTemplates) return;

            if (IoC.Scene.HasDisplayModeEnabled(LayerColorOnRibsModeId))
            {
                // Only the brush is replaced, at full opacity; the cached pen keeps the other
                // settings of the current inner pen.
                rib.InnerPen = this.RenderCache.Pen(rib.InnerPen, this.RenderCache.SolidColorBrush(rib.Layer.Color, 1));
            }
        }

        /// <summary>
        /// Gets the layer color on ribs mode identifier.
        /// </summary>
        public static readonly Guid LayerColorOnRibsModeId = DisplayLayerColorOnRibsMode.ModeId;
    }
}
