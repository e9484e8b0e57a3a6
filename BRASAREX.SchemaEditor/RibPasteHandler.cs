/*
 * Places a pasted rib by shifting every node by the motion vector, then re-rendering its items,
 * node reference marks and end nodes. It also runs a combine on each end node at its new location.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Windows;

namespace BRASAREX.SchemaEditor
{
    internal class RibPasteHandler : IVisualObjectPasteHandler
    {
        private IRib _rib;
        private Vector _motionVector;

        public bool IsApplicable(IVisualObject visualObject)
        {
            if (visualObject == null)
                throw new ArgumentNullException(nameof(visualObject));

            return visualObject is IRib;
        }

        public bool Paste(IVisualObject visualObject, IVisualObject copiedObject, Vector motionVector)
        {
            // A null or non-rib object throws ArgumentNullException here.
            _rib = visualObject as IRib ?? throw new ArgumentNullException(nameof(visualObject));
            _motionVector = motionVector;
            if (_rib == null)
                return false;

            foreach (var ribNode in _rib.AllNodes)
                ribNode.Location += motionVector;

            foreach (var ribItem in _rib.Items)
                ribItem.Render(false);

            foreach (var nodeRefMark in _rib.NodeRefMarks)
                nodeRefMark.Render(false);

            // The combines run after the move, so each end node is combined at its pasted
            // position. The end nodes are rendered after combining.
            new RibEndNodeCombineCommand(_rib.FromNode, true).Execute();
            new RibEndNodeCombineCommand(_rib.ToNode, true).Execute();
            _rib.FromNode.Render(false);
            _rib.ToNode.Render(false);
            return true;
        }
    }
}
