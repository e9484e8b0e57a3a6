/*
 * Draws a translucent red ellipse under nodes coded as a position or a position copy, when their
 * main position passes PositionProperties.IsApplicable. IsApplicable filters nodes by item code.
 * Render then resolves the main position and sizes the ellipse from the node template's perimeter.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class DangerousPositionPreRenderTemplate: NodePreRenderTemplateBase
    {
        public override double OrderIndex => 10;
        public override bool IsApplicable(INode node)
        {
            // Only the position code and the copy code qualify; every other node is skipped.
            if (node.ItemCode == Position.CodeValue)
                return true;

            if (node.ItemCode == PositionCopy.CodeValue)
                return true;

            return false;
        }

        public override void Render(INode node, DrawingContext ctx)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));

            if (ctx == null)
                throw new ArgumentNullException(nameof(ctx));

            if (!PositionProperties.IsApplicable(PositionProperties.MainPosition(node)))
                return;
            
            var perimeter = node.Template.Perimeter();
            // The ellipse is centred on the node origin and has no outline pen. Each radius is
            // half the perimeter plus 5, so a 20x10 perimeter gives radii 15 and 10.
            ctx.DrawEllipse(RenderCache.SolidColorBrush(StandardColors.DesignerRed, 0.6), null, new System.Windows.Point(), perimeter.Width / 2 + 5, perimeter.Height / 2 + 5);

        }
    }
}
