/*
 * Two pre-render templates draw a 30% opaque disc behind ribbon items, each only while its own
 * display mode is enabled in the scene. The green disc marks items under control, and the blue
 * disc marks controlled bulkheads whose calculated resistance is below MinNonZeroR. Each Render
 * throws on null arguments, then returns without drawing at the first check that fails.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.OptimalControl
{
    /// <summary>
    /// The prerender template that highlights objects used for optimal control.
    /// </summary>
    internal class ControlledObjectsTemplate : RibItemPreRenderTemplateBase
    {
        public override double OrderIndex
        {
            get { return 2.0; }
        }

        public override void Render(IRibItem ribItem, DrawingContext ctx)
        {
            if (ribItem == null)
                throw new ArgumentNullException("ribItem");
            if (ctx == null)
                throw new ArgumentNullException("ctx");
            // Drawing stops here, before any per-item checks, while the participation mode is off.
            if (!Scene.HasDisplayModeEnabled(DisplayObjectsUsedForControlMode.ModeId))
                return;
            if (!RibItemProps.IsUnderControl(ribItem))
                return;
            // The disc is a circle on the item's local origin, with its radius taken from the
            // larger perimeter side: a 10 by 4 perimeter gives re = 10 and a radius of 13.
            var r = ribItem.Template.Perimeter();
            var re = Math.Max(r.Width, r.Height);
            ctx.DrawEllipse(RenderCache.SolidColorBrush(Colors.Green, 0.3), null, new Point(0.0, 0.0), re + 3.0, re + 3.0);
        }
    }

    /// <summary>
    /// The prerender template that highlights opened bulkheads.
    /// </summary>
    internal class OpenedBulkheadsTemplate : RibItemPreRenderTemplateBase
    {
        /// <summary>
        /// The maximum non-zero resistance that opened bulkheads can have.
        /// </summary>
        public const double MinNonZeroR = 0.01;

        public override double OrderIndex
        {
            get { return 3.0; }
        }

        public override void Render(IRibItem ribItem, DrawingContext ctx)
        {
            if (ribItem == null)
                throw new ArgumentNullException("ribItem");
            if (ctx == null)
                throw new ArgumentNullException("ctx");
            if (!Scene.HasDisplayModeEnabled(DisplayOpenedBulkheadsMode.ModeId))
                return;
            if (!ribItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsBulkheadProperty))
                return;
            if (!RibItemProps.IsUnderControl(ribItem))
                return;
            // Resistances of 0.01 or more count as not opened and return here; 0.005 passes on and
            // is drawn blue.
            if (BulkheadProperties.CalculateBulkheadR(ribItem) >= MinNonZeroR)
                return;
            var r = ribItem.Template.Perimeter();
            var re = Math.Max(r.Width, r.Height);
            ctx.DrawEllipse(RenderCache.SolidColorBrush(Colors.Blue, 0.3), null, new Point(0.0, 0.0), re + 3.0, re + 3.0);
        }
    }
}
