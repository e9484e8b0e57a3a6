/*
 * After a paste, rebinds a copied reference mark that points at a position node, so that it
 * follows the copies of its node and rib instead of the originals. It reads the clipboard's map
 * from original ids to copied ids, along with the pasted objects keyed by id. The mark is detached
 * from the old node or segment and attached to the new one. Remove detaches a mark from its node
 * and segment, then deletes it from the scene.
 */
namespace BRASAREX.SchemaEditor
{
    using System;
    using System.Linq;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// ??????????? ?????? ????????? ??? <see cref="INodeRefMark"/>.
    /// </summary>
    internal class PositionRefMarkPostCopyHandler :
        IVisualObjectPostCopyHandler
    {
        /// <inheritdoc />
        public bool IsApplicable(IVisualObject visualObject)
        {
            return visualObject is INodeRefMark;
        }

        /// <inheritdoc />
        public void Copy(IVisualObject fromObject, IVisualObject toObject)
        {
            if (fromObject == null)
            {
                throw new ArgumentNullException(nameof(fromObject));
            }

            if (toObject == null)
            {
                throw new ArgumentNullException(nameof(toObject));
            }

            // ?????????, ??? ????????? ?? ??????? - ???????? ??????, ????? - ????????? ?? ?????
            if (!(toObject is INodeRefMark refMark) || !refMark.Node.IsPosition())
            {
                return;
            }

            var clipboard = IoC.Clipboard;
            var oldIds = clipboard.ObjectIds;
            // The objects are keyed by id; ToDictionary throws if two pasted objects share an id.
            var copiedObjects = clipboard.GetVisualObjects().ToDictionary(o => o.Id);

            // ????????? ???? ?? ??????, ???? ?? ?????? ??????? ? ?????????? ???? ?????? clipboard, ??? ??? ????? ??? ?????????? ?? ???????? ?????.
            if (refMark.Node != null && oldIds.ContainsKey(refMark.Node.Id))
            {
                // oldIds maps an original id to the id of its copy; the node is swapped only if
                // that copy is among the pasted objects and is a node.
                var copiedNodeId = oldIds[refMark.Node.Id];
                if (copiedObjects.ContainsKey(copiedNodeId) && copiedObjects[copiedNodeId] is INode newNode)
                {
                    refMark.Node.RemoveRefMark(refMark.Id);
                    refMark.Node = newNode;
                    newNode.AddRefMarkToNode(refMark);
                }
            }

            // ????????? ???? ?? ????. ???? ?? ?????? ??????? ? ?????????? ???? ?????? clipboard, ??? ??? ????? ?????? ???????? ?? ???????? ?????.
            if (refMark.Rib != null && oldIds.ContainsKey(refMark.Rib.Id))
            {
                var copiedRibId = oldIds[refMark.Rib.Id];
                // The index is read before the mark is detached. The mark then moves to the
                // segment with the same index on the copied rib, so that rib must have at least
                // that many segments.
                var segmentIndex = refMark.RibSegment.Index;
                if (copiedObjects.ContainsKey(copiedRibId) && copiedObjects[copiedRibId] is IRib newRib)
                {
                    refMark.RibSegment.RemoveNodeRefMark(refMark);
                    refMark.RibSegment = newRib.Segments[segmentIndex];
                    refMark.RibSegment.AddNodeRefMark(refMark);
                }
            }
        }

        /// <inheritdoc />
        public void Remove(IVisualObject visualObject)
        {
            // This is a direct cast: a null argument passes through to the early return, while an
            // object of another type makes the cast throw.
            var refMark = (INodeRefMark)visualObject;
            if (refMark == null)
            {
                return;
            }

            refMark.Node?.RemoveRefMark(refMark.Id);
            refMark.RibSegment?.RemoveNodeRefMark(refMark);
            refMark.RibSegment = null;

            IoC.Scene.RemoveVisualObject(refMark);
        }
    }
}
