/*
 * Pre-render step that fills an end node with its layer's color, but only when the
 * layer-color-on-end-nodes display mode is enabled and the node has a layer. Render repeats the
 * IsApplied check, so it can be called for any node.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Windows;
using System.Windows.Media;


namespace BRASAREX
{
    class LayerColorOnRibEndNodePreRenderTemplate : RibEndNodePreRenderTemplateBase
    {
        public override double OrderIndex { get { return 1; } }


        /// <summary>
        /// Reports 15 by 15, half the 30 by 30 of the pendent-node template.
        /// </summary>
        public override Size Perimeter()
        {
            return new Size(15, 15);
        }


        public override bool IsApplied(IRibEndNode endNode)
        {
            // Both conditions are required: with the mode on, a node without a layer still returns
            // false.
            if (!IoC.Scene.HasDisplayModeEnabled(DisplayLayerColorOnRibEndNodesMode.ModeId))
                return false;
            return endNode.Layer != null;
        }


        public override void Render(IRibEndNode ribEndNode, DrawingContext ctx)
        {
            if (ribEndNode == null)
                throw new ArgumentNullException("ribEndNode");

            if (ctx == null)
                throw new ArgumentNullException("ctx");

            // This check also guarantees Layer is not null before its Color is read below.
            if (!IsApplied(ribEndNode))
                return;

            ribEndNode.InnerBrush = RenderCache.SolidColorBrush(ribEndNode.Layer.Color);
        }
    }
}
