/*
 * Draws a marker on rib items that are bulkheads destroyed by explosion, but only while the
 * scene's destroyed-bulkhead display mode is on. Render checks the mode, then IsDestroyed, and
 * draws nothing if either test fails.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan {
    internal class DestroyedByExplosionBulkheadTemplate : RibItemPreRenderTemplateBase {
        public override Double OrderIndex => 1;

        private static Boolean IsDestroyed(IRibItem bulkhead) {
            if (bulkhead is null) { throw new ArgumentNullException(nameof(bulkhead)); }
            // The && short-circuits, so the explosion flag is read only for items whose template
            // enables the bulkhead property; any other item counts as not destroyed.
            return bulkhead.Template.HasPropertyEnabled(RibItemTemplateBase.IsBulkheadProperty) && RibItemProperties.IsDestroyedByExplosion(bulkhead);
        }

        public override void Render(IRibItem ribItem, DrawingContext ctx) {
            if (ribItem is null) { throw new ArgumentNullException(nameof(ribItem)); }
            if (ctx is null) { throw new ArgumentNullException(nameof(ctx)); }
            if (!this.Scene.HasDisplayModeEnabled(DisplayDestroyedByExplosionBulkheadsMode.ModeId)) { return; }
            if (!IsDestroyed(ribItem)) { return; }
            // Filled circle of radius 25 at the item's origin; the null pen means no outline is
            // stroked.
            ctx.DrawEllipse(
                this.RenderCache.SolidColorBrush(StandardColors.DesignerRed, 0.3),
                null,
                new Point(0, 0),
                25, 25);
        }
    }
}
