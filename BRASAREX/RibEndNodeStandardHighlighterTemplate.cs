using BRASAREX.WelmeRen.Common;
using System;
using System.Windows.Media;


namespace BRASAREX
{
    /// <summary>
    /// Highlight look for an end node: a yellow disc with no outline, centered on the node, with
    /// radius 1.5 times the node radius. Its PriorityIndex is 1.0.
    /// </summary>
    class RibEndNodeStandardHighlighterTemplate : RibEndNodeHighlighterTemplateBase
    {
        public override double PriorityIndex
        {
            get
            {
                return 1.0;
            }
        }

        public override void Render(IRibEndNode ribEndNode, DrawingContext ctx)
        {
            if (ribEndNode == null)
                throw new ArgumentNullException("ribEndNode");

            if (ctx == null)
                throw new ArgumentNullException("ctx");

            // The radius follows the node, e.g. a node of radius 4 gets a disc of radius 6.
            ctx.DrawEllipse(RenderCache.SolidColorBrush(StandardColors.DesignerYellow, 0.6),
                            null,
                            ribEndNode.Location,
                            ribEndNode.Radius * 1.5,
                            ribEndNode.Radius * 1.5);
        }
    }
}
