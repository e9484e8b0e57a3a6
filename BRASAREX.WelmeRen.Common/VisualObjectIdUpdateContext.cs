/*
 * Bundles the inputs for changing a visual object's id from OldId to NewId: its type, the related
 * rib, node, rib-item and end-node lists, and node references to rib positions.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    public class VisualObjectIdUpdateContext
    {
        public Guid OldId { get; set; }

        public Guid NewId { get; set; }

        public Type ObjectType { get; set; }

        public IList<IRib> Ribs { get; set; }

        public IList<INode> Nodes { get; set; }

        public IList<IRibItem> RibItems { get; set; }

        public IList<IRibEndNode> EndNodes { get; set; }

        public IDictionary<Guid, (Guid ribId, int ribItemIndex)> NodeRefMarksWithoutRibs { get; set; }
    }
}
