/*
 * Merges two airway ribs that meet at a shared end node into the main rib, and undoes that merge.
 * MergingType decides which ends touch and whether a merge is allowed. ExecuteInternal then runs
 * the merge handlers and calls one of four Merge methods. That method extends the main rib with
 * the attached rib's points and rehangs the attached rib's items and node reference marks on the
 * new segments. A DeleteCommand then removes the attached rib. UndoInternal reads the stored
 * merging type, delete command and handler list and runs the matching Split method. Where the
 * attached rib runs against the main rib's direction, offsets are mirrored and item IsReversed
 * flags are toggled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Ninject;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Undoable command on a fixed pair of ribs. Undo relies on the merging type, delete command
    /// and handlers recorded by the last ExecuteInternal.
    /// </summary>
    public class MergeTwoRibsCommand : SceneCommandBase
    {
        /// <summary>
        /// Each value names which end of the main rib meets which end of the attached rib, main end
        /// first. None means the ribs cannot be merged.
        /// </summary>
        public enum MergingTypes
        {
            None,
            ToNodeFromNode,
            ToNodeToNode,
            FromNodeToNode,
            FromNodeFromNode
        }

        public IRib MainRib { get; private set; }

        public IRib AttachedRib { get; private set; }

        /// <summary>
        /// Set by ExecuteInternal and read by UndoInternal. It stays None when execution was
        /// refused, which turns undo into a no-op.
        /// </summary>
        private MergingTypes _mergingType;
        /// <summary>
        /// Kept so undo can bring the deleted attached rib back.
        /// </summary>
        private DeleteCommand _deleteCommand;

        public override string DisplayName
        {
            get
            {
                return IoC.LanguageIsEnglish ? "Merging two airways" : "Слияние двух выработок";
            }
        }

        public MergeTwoRibsCommand(IRib mainRib, IRib attachedRib)
        {
            if (mainRib == null) throw new ArgumentNullException("mainRib");
            if (attachedRib == null) throw new ArgumentNullException("attachedRib");
            // Ribs are compared by Id, not by reference, so two objects with the same Id are
            // rejected as one rib.
            if (mainRib.Id == attachedRib.Id) throw new ArgumentException("Нельзя объединить выработку саму с собой.");
            MainRib = mainRib;
            AttachedRib = attachedRib;
        }

        /// <summary>
        /// Resolves a new inner node from the Ninject kernel and places it; callers copy the
        /// elevation afterwards.
        /// </summary>
        private IRibInnerNode CreateRibInnerNode(Point location)
        {
            var n = IoC.Default.Get<IRibInnerNode>();
            n.Location = location;
            return n;
        }

        /// <summary>
        /// Returns the first shared-end pattern found, checked in the order below. For example,
        /// main A→B and attached B→C give ToNodeFromNode. It returns None if the shared node has
        /// more than two adjacent ribs, if the ribs also share their other ends, or if they share
        /// no node at all.
        /// </summary>
        public static MergingTypes MergingType(IRib mainRib, IRib attachedRib)
        {
            if (mainRib.ToNode == attachedRib.FromNode)
            {
                // A third rib also meets at the shared node, so joining these two would break that
                // junction; merging is refused.
                if (mainRib.ToNode.AdjacentRibs.Count() > 2)
                {
                    return MergingTypes.None;
                }

                // Ribs joined at both ends would close into a loop, which is refused.
                if (mainRib.FromNode == attachedRib.ToNode)
                {
                    return MergingTypes.None;
                }

                return MergingTypes.ToNodeFromNode;
            }

            if (mainRib.FromNode == attachedRib.FromNode)
            {
                if (mainRib.FromNode.AdjacentRibs.Count() > 2)
                {
                    return MergingTypes.None;
                }

                if (mainRib.ToNode == attachedRib.ToNode)
                {
                    return MergingTypes.None;
                }

                return MergingTypes.FromNodeFromNode;
            }

            if (mainRib.ToNode == attachedRib.ToNode)
            {
                if (mainRib.ToNode.AdjacentRibs.Count() > 2)
                {
                    return MergingTypes.None;
                }

                if (mainRib.FromNode == attachedRib.FromNode)
                {
                    return MergingTypes.None;
                }

                return MergingTypes.ToNodeToNode;
            }

            if (mainRib.FromNode == attachedRib.ToNode)
            {
                if (mainRib.FromNode.AdjacentRibs.Count() > 2)
                {
                    return MergingTypes.None;
                }

                if (mainRib.ToNode == attachedRib.FromNode)
                {
                    return MergingTypes.None;
                }

                return MergingTypes.FromNodeToNode;
            }

            return MergingTypes.None;
        }

        /// <summary>
        /// Filled during ExecuteInternal and kept so that UndoInternal restores the same handler
        /// instances that performed Merge.
        /// </summary>
        private readonly List<IRibMergeHandler> _mergeHandlers = new List<IRibMergeHandler>();

        protected override bool ExecuteInternal()
        {
            // The type is computed at execution time rather than in the constructor, so it
            // reflects the topology at the moment the command runs.
            _mergingType = MergingType(MainRib, AttachedRib);

            if (_mergingType == MergingTypes.None)
            {
                return false;
            }

            // Cleared first so a repeated Execute does not accumulate duplicate handlers whose
            // Restore would then run twice.
            _mergeHandlers.Clear();
            _mergeHandlers.AddRange(IoC.RibMergeHandles());
            // Handlers run before any geometry changes, so they see both ribs intact.
            foreach (var handle in _mergeHandlers)
            {
                handle.Merge(MainRib, AttachedRib);
            }

            switch (_mergingType)
            {
                case MergingTypes.ToNodeFromNode:
                    MergeToNodeFromNode();
                    break;
                case MergingTypes.FromNodeFromNode:
                    MergeFromNodeFromNode();
                    break;
                case MergingTypes.ToNodeToNode:
                    MergeToNodeToNode();
                    break;
                case MergingTypes.FromNodeToNode:
                    MergeFromNodeToNode();
                    break;
            }
            // The attached rib is deleted only after all of its items and marks have been moved
            // onto the main rib's segments.
            _deleteCommand = new DeleteCommand(AttachedRib);
            _deleteCommand.Execute();
            MainRib.UpdateGeometry();
            MainRib.RefreshAll();
            IoC.Scene.RaiseVisualObjectChanged(MainRib);
            return true;
        }

        /// <summary>
        /// Shared node S is the main rib's start and the attached rib's end.
        /// Attached.From…S…Main.To keeps both directions, so offsets and IsReversed stay unchanged.
        /// The new points are inserted before the main rib's first segment.
        /// </summary>
        private void MergeFromNodeToNode()
        {
            _mergingType = MergingTypes.FromNodeToNode;

            // 1. Переносим внутренние узлы с элементами.
            var mainRibItems = MainRib.Items.ToList();
            foreach (var item in mainRibItems)
            {
                if (item.FloatingLocation == null) continue;
                // The shift is the vector from the attached rib's start to the main rib's old
                // start. It must be read before FromNode is reassigned; afterwards both terms are
                // the same node and the difference is zero.
                item.FloatingLocation += MainRib.FromNode.Location - AttachedRib.FromNode.Location;
            }
            MainRib.FromNode = AttachedRib.FromNode;
            // S itself becomes an inner node. The attached inner nodes are then inserted one by
            // one in reverse, each in front. For attached inner nodes [a, b] the result is S, then
            // b in front, then a in front, giving a, b, S followed by the old main points.
            var mainRibInnerNode = MainRib.AddInnerNodeBeforeFirstSegment(CreateRibInnerNode(AttachedRib.ToNode.Location));
            mainRibInnerNode.Elevation = AttachedRib.ToNode.Elevation;
            var attachedRibInnerNodes = AttachedRib.InnerNodes;
            for (var index = attachedRibInnerNodes.Count - 1; index >= 0; index--)
            {
                var n = attachedRibInnerNodes[index];
                var mrin = MainRib.AddInnerNodeBeforeFirstSegment(CreateRibInnerNode(n.Location));
                mrin.Elevation = n.Elevation;
            }

            var mainRibSegmentsCount = MainRib.Segments.Count;
            var attachedRibSegments = AttachedRib.Segments;
            var attachedRibSegmentsCount = attachedRibSegments.Count;

            // The attached rib's segments map one-to-one onto the main rib's leading segments at
            // the same index, because that many segments were just prepended.
            for (var segmentIndex = 0; segmentIndex < attachedRibSegmentsCount; segmentIndex++)
            {
                var mrs = MainRib.Segments[segmentIndex];
                var ars = attachedRibSegments[segmentIndex];
                var ribItems = ars.Items.ToList();
                var nodeRefMarks = ars.NodeRefMarks.ToList();
                foreach (var item in ribItems)
                {
                    item.RibSegment = mrs;
                }
                foreach (var nodeRefMark in nodeRefMarks)
                {
                    nodeRefMark.RibSegment = mrs;
                }
            }
        }

        /// <summary>
        /// Shared node S is the end of both ribs, so the attached rib is appended in reverse. The
        /// new end is the attached rib's start, and items on the moved segments are mirrored.
        /// </summary>
        private void MergeToNodeToNode()
        {
            _mergingType = MergingTypes.ToNodeToNode;

            MainRib.ToNode = AttachedRib.FromNode;
            var mainRibInnerNode = MainRib.AddInnerNodeAfterLastSegment(CreateRibInnerNode(AttachedRib.ToNode.Location));
            mainRibInnerNode.Elevation = AttachedRib.ToNode.Elevation;
            var attachedRibInnerNodes = AttachedRib.InnerNodes;
            var attachedRibInnerNodesCount = attachedRibInnerNodes.Count;
            // Appending S and then the attached inner nodes from last to first yields …, S, b, a
            // for attached inner nodes [a, b].
            for (var index = attachedRibInnerNodesCount - 1; index >= 0; index--)
            {
                var n = attachedRibInnerNodes[index];
                var mrin = MainRib.AddInnerNodeAfterLastSegment(CreateRibInnerNode(n.Location));
                mrin.Elevation = n.Elevation;
            }

            var mainRibSegmentsCount = MainRib.Segments.Count;
            var attachedRibSegments = AttachedRib.Segments;
            var attachedRibSegmentsCount = attachedRibSegments.Count;

            for (var segmentIndex = 0; segmentIndex < attachedRibSegmentsCount; segmentIndex++)
            {
                // This is the first appended segment plus the loop index. Example: main had 3
                // segments and the attached rib has 2 inner nodes, so 3 are appended, the total is
                // 6, and the first new index is 6 - 2 - 1 = 3. The attached index runs backward,
                // so attached segment 2 lands on main segment 3.
                var mrs = MainRib.Segments[mainRibSegmentsCount - attachedRibInnerNodesCount - 1 + segmentIndex];
                var ars = attachedRibSegments[attachedRibSegmentsCount - segmentIndex - 1];
                var ribItems = ars.Items.ToList();
                var nodeRefMarks = ars.NodeRefMarks.ToList();
                foreach (var item in ribItems)
                {
                    item.RibSegment = mrs;
                    // The offset is mirrored along the new segment, whose length is read after the
                    // reassignment. Length 10 with offset 3 becomes 7.
                    item.RibSegmentOffset = item.RibSegment.ScreenLength() - item.RibSegmentOffset;
                    item.IsReversed = !item.IsReversed;
                    if (item.FloatingLocation != null)
                    {
                        item.FloatingLocation += AttachedRib.FromNode.Location - MainRib.FromNode.Location;
                    }
                }
                foreach (var nodeRefMark in nodeRefMarks)
                {
                    nodeRefMark.RibSegment = mrs;
                    // Mark offsets are mirrored after RibSegment is reassigned, so
                    // InvertRefMarkOffset uses the new segment's length.
                    nodeRefMark.RibSegmentOffset = InvertRefMarkOffset(nodeRefMark);
                }
            }
        }

        /// <summary>
        /// Shared node S is the start of both ribs, so the attached rib is prepended in reverse.
        /// The main rib's new start is the attached rib's end, and items on the moved segments are
        /// mirrored.
        /// </summary>
        private void MergeFromNodeFromNode()
        {
            _mergingType = MergingTypes.FromNodeFromNode;

            // 1. Переносим внутренние узлы с элементами.
            var mainRibItems = MainRib.Items.ToList();
            foreach (var item in mainRibItems)
            {
                if (item.FloatingLocation == null) continue;
                // Read before FromNode is reassigned on the next line. This moves existing main
                // items by S minus the attached rib's end.
                item.FloatingLocation += MainRib.FromNode.Location - AttachedRib.ToNode.Location;
            }
            MainRib.FromNode = AttachedRib.ToNode;

            var mainRibInnerNode = MainRib.AddInnerNodeBeforeFirstSegment(CreateRibInnerNode(AttachedRib.FromNode.Location));
            mainRibInnerNode.Elevation = AttachedRib.FromNode.Elevation;
            var attachedRibInnerNodes = AttachedRib.InnerNodes;
            var attachedRibInnerNodesCount = attachedRibInnerNodes.Count;
            // Forward iteration with front insertion reverses the order. For attached inner nodes
            // [a, b] the result is b, a, S followed by the old main points.
            for (var index = 0; index < attachedRibInnerNodesCount; index++)
            {
                var n = attachedRibInnerNodes[index];
                var mrin = MainRib.AddInnerNodeBeforeFirstSegment(CreateRibInnerNode(n.Location));
                mrin.Elevation = n.Elevation;
            }

            var mainRibSegmentsCount = MainRib.Segments.Count;
            var attachedRibSegments = AttachedRib.Segments;
            var attachedRibSegmentsCount = attachedRibSegments.Count;

            for (var ri = 0; ri < attachedRibSegmentsCount; ri++)
            {
                // The prepended segments are in reverse order. Attached segment 0 (at S) maps to
                // main segment k, and the last attached segment maps to main segment 0, where k +
                // 1 is the attached segment count.
                var mrs = MainRib.Segments[attachedRibSegmentsCount - ri - 1];
                var ars = attachedRibSegments[ri];
                var ribItems = ars.Items.ToList();
                var nodeRefMarks = ars.NodeRefMarks.ToList();
                foreach (var item in ribItems)
                {
                    item.RibSegment = mrs;
                    item.RibSegmentOffset = item.RibSegment.ScreenLength() - item.RibSegmentOffset;
                    item.IsReversed = !item.IsReversed;
                    if (item.FloatingLocation != null)
                    {
                        // MainRib.FromNode is already the attached rib's end here, so the shift
                        // equals the attached start minus the attached end.
                        item.FloatingLocation += AttachedRib.FromNode.Location - MainRib.FromNode.Location;
                    }
                }
                foreach (var nodeRefMark in nodeRefMarks)
                {
                    nodeRefMark.RibSegment = mrs;
                    nodeRefMark.RibSegmentOffset = InvertRefMarkOffset(nodeRefMark);
                }
            }
        }

        /// <summary>
        /// Shared node S is the main rib's end and the attached rib's start. Same direction, so the
        /// attached points are appended in order and offsets and IsReversed are kept.
        /// </summary>
        private void MergeToNodeFromNode()
        {
            _mergingType = MergingTypes.ToNodeFromNode;

            MainRib.ToNode = AttachedRib.ToNode;
            var mainRibInnerNode = MainRib.AddInnerNodeAfterLastSegment(CreateRibInnerNode(AttachedRib.FromNode.Location));
            mainRibInnerNode.Elevation = AttachedRib.FromNode.Elevation;
            var attachedRibInnerNodes = AttachedRib.InnerNodes;
            var attachedRibInnerNodesCount = attachedRibInnerNodes.Count;
            for (var index = 0; index < attachedRibInnerNodesCount; index++)
            {
                var n = attachedRibInnerNodes[index];
                var mrin = MainRib.AddInnerNodeAfterLastSegment(CreateRibInnerNode(n.Location));
                mrin.Elevation = n.Elevation;
            }

            var mainRibSegmentsCount = MainRib.Segments.Count;
            var attachedRibSegments = AttachedRib.Segments;
            var attachedRibSegmentsCount = attachedRibSegments.Count;

            for (var segmentIndex = 0; segmentIndex < attachedRibSegmentsCount; segmentIndex++)
            {
                // Same base index as in MergeToNodeToNode, but attached segments are walked
                // forward, so attached segment i lands on the i-th appended segment.
                var mrs = MainRib.Segments[mainRibSegmentsCount - attachedRibInnerNodesCount - 1 + segmentIndex];
                var ars = attachedRibSegments[segmentIndex];
                var ribItems = ars.Items.ToList();
                var nodeRefMarks = ars.NodeRefMarks.ToList();
                foreach (var item in ribItems)
                {
                    item.RibSegment = mrs;
                    if (item.FloatingLocation != null)
                    {
                        item.FloatingLocation += AttachedRib.FromNode.Location - MainRib.FromNode.Location;
                    }
                }
                foreach (var nodeRefMark in nodeRefMarks)
                {
                    nodeRefMark.RibSegment = mrs;
                }
            }
        }

        /// <summary>
        /// Returns early if the last execution was refused or never ran. Otherwise it restores the
        /// attached rib, moves its items back and drops the inner nodes added by the merge.
        /// Handlers are restored last, and both ribs are refreshed.
        /// </summary>
        protected override void UndoInternal()
        {
            if (_mergingType == MergingTypes.None) return;
            if (_deleteCommand != null)
            {
                // The attached rib's deletion is undone before its items are moved back onto its
                // segments.
                _deleteCommand.Undo();
            }
            switch (_mergingType)
            {
                case MergingTypes.ToNodeFromNode:
                    SplitToNodeFromNode();
                    break;
                case MergingTypes.FromNodeFromNode:
                    SplitFromNodeFromNode();
                    break;
                case MergingTypes.ToNodeToNode:
                    SplitToNodeToNode();
                    break;
                case MergingTypes.FromNodeToNode:
                    SplitFromNodeToNode();
                    break;
            }
            // Handlers are restored after the topology has been split back, in the same order in
            // which they merged.
            foreach (var handle in _mergeHandlers)
            {
                handle.Restore();
            }
            MainRib.UpdateGeometry();
            AttachedRib.UpdateGeometry();
            MainRib.RefreshAll();
            AttachedRib.RefreshAll();
            IoC.Scene.RaiseVisualObjectChanged(MainRib);
        }

        /// <summary>
        /// Reverses MergeToNodeFromNode. The main rib ends at S again, and items on its trailing
        /// segments go back to the attached rib in the same order with unchanged offsets.
        /// </summary>
        private void SplitToNodeFromNode()
        {
            MainRib.ToNode = AttachedRib.FromNode;
            var attachedRibSegments = AttachedRib.Segments;
            var attachedRibSegmentsCount = attachedRibSegments.Count;
            var mainRibSegments = MainRib.Segments;
            var mainRibSegmentsCount = mainRibSegments.Count;

            for (var segmentIndex = 0; segmentIndex < attachedRibSegmentsCount; segmentIndex++)
            {
                var ars = attachedRibSegments[segmentIndex];
                // The last attachedRibSegmentsCount segments of the main rib are the ones appended
                // by the merge.
                var mrs = mainRibSegments[mainRibSegmentsCount - attachedRibSegmentsCount + segmentIndex];
                var ribItems = mrs.Items.ToList();
                var nodeRefMarks = mrs.NodeRefMarks.ToList();
                foreach (var item in ribItems)
                {
                    item.RibSegment = ars;
                    if (item.FloatingLocation != null)
                    {
                        item.FloatingLocation -= AttachedRib.FromNode.Location - MainRib.FromNode.Location;
                    }
                }
                foreach (var nodeRefMark in nodeRefMarks)
                {
                    nodeRefMark.RibSegment = ars;
                }
            }

            // Removing one trailing inner node per attached segment deletes exactly the attached
            // inner nodes plus the node added at S. Items were moved off first, because removing
            // nodes reshapes the main rib's segments.
            for (var index = 0; index < attachedRibSegmentsCount; index++)
            {
                MainRib.RemoveInnerNode(MainRib.InnerNodes[MainRib.InnerNodes.Count - 1]);
            }
        }

        /// <summary>
        /// Reverses MergeToNodeToNode. The main rib's last segment maps back to attached segment 0,
        /// and offsets and IsReversed are mirrored again.
        /// </summary>
        private void SplitToNodeToNode()
        {
            MainRib.ToNode = AttachedRib.ToNode;
            var attachedRibSegments = AttachedRib.Segments;
            var attachedRibSegmentsCount = attachedRibSegments.Count;
            var mainRibSegments = MainRib.Segments;
            var mainRibSegmentsCount = mainRibSegments.Count;

            for (var segmentIndex = 0; segmentIndex < attachedRibSegmentsCount; segmentIndex++)
            {
                var ars = attachedRibSegments[segmentIndex];
                // Walks the main rib's tail backward: attached segment i pairs with main segment
                // count - 1 - i.
                var mrs = mainRibSegments[mainRibSegmentsCount - 1 - segmentIndex];
                var ribItems = mrs.Items.ToList();
                var nodeRefMarks = mrs.NodeRefMarks.ToList();
                foreach (var item in ribItems)
                {
                    item.RibSegment = ars;
                    item.RibSegmentOffset = item.RibSegment.ScreenLength() - item.RibSegmentOffset;
                    item.IsReversed = !item.IsReversed;
                    if (item.FloatingLocation != null)
                    {
                        item.FloatingLocation -= AttachedRib.FromNode.Location - MainRib.FromNode.Location;
                    }
                }
                foreach (var nodeRefMark in nodeRefMarks)
                {
                    nodeRefMark.RibSegment = ars;
                    nodeRefMark.RibSegmentOffset = InvertRefMarkOffset(nodeRefMark);
                }
            }

            for (var index = 0; index < attachedRibSegmentsCount; index++)
            {
                MainRib.RemoveInnerNode(MainRib.InnerNodes[MainRib.InnerNodes.Count - 1]);
            }
        }

        /// <summary>
        /// Reverses MergeFromNodeToNode. The main rib starts at S again, and its leading segments
        /// return to the attached rib at the same indices without mirroring.
        /// </summary>
        private void SplitFromNodeToNode()
        {
            MainRib.FromNode = AttachedRib.ToNode;
            var attachedRibSegments = AttachedRib.Segments;
            var attachedRibSegmentsCount = attachedRibSegments.Count;
            var mainRibSegments = MainRib.Segments;

            for (var segmentIndex = 0; segmentIndex < attachedRibSegmentsCount; segmentIndex++)
            {
                var ars = attachedRibSegments[segmentIndex];
                var mrs = mainRibSegments[segmentIndex];
                var ribItems = mrs.Items.ToList();
                var nodeRefMarks = mrs.NodeRefMarks.ToList();
                foreach (var item in ribItems)
                {
                    item.RibSegment = ars;
                }
                foreach (var nodeRefMark in nodeRefMarks)
                {
                    nodeRefMark.RibSegment = ars;
                }
            }

            // After the attached items are moved away, the items still on the main rib are shifted
            // back. Since MainRib.FromNode is S again, this adds the attached start minus S, the
            // opposite of the merge shift.
            var mainRibItems = MainRib.Items.ToList();
            foreach (var item in mainRibItems)
            {
                if (item.FloatingLocation == null) continue;
                item.FloatingLocation += AttachedRib.FromNode.Location - MainRib.FromNode.Location;
            }

            // Removes the prepended inner nodes from the front: the attached inner nodes plus the
            // node at S.
            for (var index = 0; index < attachedRibSegmentsCount; index++)
            {
                MainRib.RemoveInnerNode(MainRib.InnerNodes[0]);
            }
        }

        /// <summary>
        /// Reverses MergeFromNodeFromNode. The main rib starts at S again, and leading segments are
        /// returned in reverse with mirrored offsets and toggled IsReversed.
        /// </summary>
        private void SplitFromNodeFromNode()
        {
            MainRib.FromNode = AttachedRib.FromNode;
            var attachedRibSegments = AttachedRib.Segments;
            var attachedRibSegmentsCount = attachedRibSegments.Count;
            var mainRibSegments = MainRib.Segments;

            for (var segmentIndex = 0; segmentIndex < attachedRibSegmentsCount; segmentIndex++)
            {
                var ars = attachedRibSegments[segmentIndex];
                // Attached segment i pairs with main segment k - i, where k + 1 is the attached
                // segment count. This matches the reversed prepending done by the merge.
                var mrs = mainRibSegments[attachedRibSegmentsCount - segmentIndex - 1];
                var ribItems = mrs.Items.ToList();
                var nodeRefMarks = mrs.NodeRefMarks.ToList();
                foreach (var item in ribItems)
                {
                    item.RibSegment = ars;
                    item.RibSegmentOffset = item.RibSegment.ScreenLength() - item.RibSegmentOffset;
                    item.IsReversed = !item.IsReversed;
                    if (item.FloatingLocation != null)
                    {
                        // The attached end minus the attached start is the negative of the shift
                        // applied to these items during the merge.
                        item.FloatingLocation += AttachedRib.ToNode.Location - AttachedRib.FromNode.Location;
                    }
                }
                foreach (var nodeRefMark in nodeRefMarks)
                {
                    nodeRefMark.RibSegment = ars;
                    nodeRefMark.RibSegmentOffset = InvertRefMarkOffset(nodeRefMark);
                }
            }

            var mainRibItems = MainRib.Items.ToList();
            foreach (var item in mainRibItems)
            {
                if (item.FloatingLocation == null) continue;
                // The merge moved main items by S minus the attached end. Adding the attached end
                // minus S (S being the attached start) undoes that.
                item.FloatingLocation += AttachedRib.ToNode.Location - AttachedRib.FromNode.Location;
            }

            for (var index = 0; index < attachedRibSegmentsCount; index++)
            {
                MainRib.RemoveInnerNode(MainRib.InnerNodes[0]);
            }
        }

        /// <summary>
        /// Mirrors a mark's offset along the segment it currently sits on; length 12 with offset 5
        /// gives 7. The mark must already be reassigned to its target segment.
        /// </summary>
        private static double InvertRefMarkOffset(INodeRefMark refMark)
        {
            return refMark.RibSegment.ScreenLength() - refMark.RibSegmentOffset;
        }
    }
}
