using BRASAREX.WelmeRen.Common;
using System;
using System.Windows.Media;


namespace BRASAREX
{
    /// <summary>
    /// Selection look for an end node: a gray disc with no outline and radius 1.5 times the node
    /// radius. The geometry matches the standard highlighter and only the color differs. Its
    /// PriorityIndex is 1.0.
    /// </summary>
    class RibEndNodeStandardSelectionTemplate : RibEndNodeSelectionTemplateBase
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

            // Radius scales with the node: radius 10 gives a disc of radius 15 in both axes.
            ctx.DrawEllipse(RenderCache.SolidColorBrush(StandardColors.DesignerGray, 0.6),
                            null,
                            ribEndNode.Location,
                            ribEndNode.Radius * 1.5,
                            ribEndNode.Radius * 1.5);
        }
    }


}
