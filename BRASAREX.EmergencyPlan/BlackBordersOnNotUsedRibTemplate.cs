/*
 * When the black-borders display mode is on, gives each rib marked as not used a border pen
 * rebuilt from the render cache with a solid black brush; every other rib keeps its pen.
 */
using System.Windows.Media;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class BlackBordersOnNotUsedRibTemplate : RibBorderPreRenderTemplateBase
    {
        /// <summary>
        /// double.MaxValue as the order index means no other template can report a higher one.
        /// </summary>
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

            // With the mode off this returns before any rib property is read.
            if (!IoC.Scene.HasDisplayModeEnabled(DisplayBlackBordersOnNotUsedRibsMode.ModeId))
            {
                return;
            }

            if (RibProperties.IsNotUsed(rib))
            {
                rib.BorderPen = IoC.RenderCache.Pen(rib.BorderPen, IoC.RenderCache.SolidColorBrush(Colors.Black, 1));
            }
        }
    }
}
