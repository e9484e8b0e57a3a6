/*
 * Deletes the selected inner node of a rib. IsApplicable does the lookup and stores the node and
 * the Id of the node before it, which is the FromNode of the segment that ends at the selected
 * node. Delete and Restore therefore depend on IsApplicable having been called on the same
 * instance first. Restore inserts the node again after that predecessor.
 */
using System;
using System.Linq;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Удаление внутреннего узла  выработки
    /// </summary>
    class RibInnerNodeDeleteHandler : IVisualObjectDeleteHandler
    {
        //---VisualObjectHandler---
        public double Priority
        {
            get { return 1.0; }
        }
        public bool IsForInnerSelection
        {
            get { return true; }
        }
        public bool IsApplicable(IVisualObject visualObject)
        {
            var rib = visualObject as IRib;
            if (rib == null)
                return false;
            // Only the first selected inner node is handled.
            _innerNode = rib.InnerNodes.FirstOrDefault(n => n.IsSelected);

            if (_innerNode == null)
                return false;

            // The node must end one of its rib's segments; otherwise the handler declines.
            IRibSegment segmentWithThisNode = _innerNode.Rib.Segments.FirstOrDefault(s => s.ToNode.Id == _innerNode.Id);

            if (segmentWithThisNode == null)
                return false;

            _previousNodeId = segmentWithThisNode.FromNode.Id;
            return true;
        }
        public bool Delete(IVisualObject visualObject)
        {
            // The argument is ignored; the node found by IsApplicable is the one removed.
            if (_innerNode == null)
                return false;
            _innerNode.Rib.RemoveInnerNode(_innerNode);
            return true;
        }
        public void Restore()
        {
            if (_innerNode == null)
                return;
            // The stored predecessor Id puts the node back at its original place in the chain.
            _innerNode.Rib.AddInnerNode(_innerNode, _previousNodeId);
        }
        public IVisualObjectDeleteHandler CreateNew()
        {
            return new RibInnerNodeDeleteHandler();
        }
        //---
        IRibInnerNode _innerNode;
        Guid _previousNodeId;
    }
}
