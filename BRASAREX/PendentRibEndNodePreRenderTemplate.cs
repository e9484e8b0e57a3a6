/*
 * Pre-render step that draws a disc of radius 15 at pendent end nodes while
 * DisplayPendentNodesMode is enabled. The pendency test is public and static, so it can be used
 * without a template instance.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Windows;
using System.Windows.Media;


namespace BRASAREX
{
    class PendentRibEndNodePreRenderTemplate : RibEndNodePreRenderTemplateBase
    {
        public override double OrderIndex
        {
            get { return 1; }
        }


        /// <summary>
        /// 30 by 30 matches the fixed radius of 15 used in Render.
        /// </summary>
        public override Size Perimeter()
        {
            return new Size(30, 30);
        }


        public override bool IsApplied(IRibEndNode endNode)
        {
            if (!Scene.HasDisplayModeEnabled(DisplayPendentNodesMode.ModeId))
                return false;

            return RibEndNodeIsPendant(endNode);
        }


        /// <summary>
        /// Count at most one includes nodes with no airway at all; any node with atmosphere is
        /// never pendent. One airway and no atmosphere gives true, the same node with atmosphere
        /// gives false.
        /// </summary>
        public static bool RibEndNodeIsPendant(IRibEndNode node)
        {
            if (node == null)
                throw new ArgumentNullException("node");

            if (node.AdjacentRibs.Count <= 1 && !node.HasAtmosphere)
                return true;

            return false;
        }

        public override void Render(IRibEndNode ribEndNode, DrawingContext ctx)
        {
            if (ribEndNode == null)
                throw new ArgumentNullException("ribEndNode");

            if (ctx == null)
                throw new ArgumentNullException("ctx");

            // Render can be called for any node; nodes that fail IsApplied get nothing drawn.
            if (!IsApplied(ribEndNode))
                return;

            // Здесь для рисования используется жестко заданный размер, чтобы лампы в тех выработках, которые входят в тот же узел, что и номер, не меняли размер узла

            ctx.DrawEllipse(RenderCache.SolidColorBrush(StandardColors.DesignerRed, 0.3),
                            null,
                            ribEndNode.Location,
                            15,
                            15);
        }
    }
}
