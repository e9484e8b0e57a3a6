/*
 * Shifts a pasted node and its reference marks by the paste motion vector. The marks are also
 * added to the scene, but only when the node reports IsPosition.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Windows;

namespace BRASAREX.SchemaEditor
{
    internal class NodePasteHandler : IVisualObjectPasteHandler
    {
        public bool IsApplicable(IVisualObject visualObject)
        {
            if (visualObject == null)
                throw new ArgumentNullException(nameof(visualObject));

            return visualObject is INode;
        }

        public bool Paste(IVisualObject visualObject, IVisualObject copiedObject, Vector motionVector)
        {
            if (visualObject == null)
                throw new ArgumentNullException(nameof(visualObject));

            // Only a null argument throws. Any non-node object just makes Paste return false.
            var node = visualObject as INode;
            if (node == null)
                return false;

            node.Location += motionVector;

            foreach (var nodeRefMark in node.RefMarks)
            {
                // Each mark moves by the same vector as its node, so it keeps its offset from the
                // node. For example, (5,-3) moves both by (5,-3).
                nodeRefMark.Location += motionVector;
                if (node.IsPosition())
                    IoC.Scene.AddVisualObject(nodeRefMark);
            }

            return true;
        }
    }
}
