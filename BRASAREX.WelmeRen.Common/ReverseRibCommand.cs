/*
 * Reverses the direction of one rib (airway) in the scene as an undoable command. Registered
 * reverse handlers run first, then indicator positions, rib items, inner node data and end nodes
 * are flipped in that order, and the rib is refreshed and the scene notified. Undo runs the same
 * reversal again. A static helper applies the command to every rib flagged as reversed and then
 * clears the flag.
 */
namespace BRASAREX.WelmeRen.Common
{
    using BRASAREX;
    using Ninject;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;

    public class ReverseRibCommand : SceneCommandBase
    {
        /// <summary>
        /// Filled from the container on each execution, so handlers registered later are picked up
        /// by the next run.
        /// </summary>
        private readonly List<IRibReverseHandler> _reverseHandlers = new List<IRibReverseHandler>();

        public ReverseRibCommand(IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException("rib");
            }
            Rib = rib;
        }

        public IRib Rib { get; private set; }

        public override string DisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                    return "Изменение направления выработки";
                else
                    return "Reversing the direction of an airway";
            }
        }

        /// <summary>
        /// Item lists are copied into tempDict before any item is changed, so the second loop works
        /// from fixed lists while items are reassigned to other segments.
        /// </summary>
        private void ReverseRibItems()
        {
            Dictionary<IRibSegment, List<IRibItem>> tempDict = new Dictionary<IRibSegment, List<IRibItem>>();
            int segmentCount = Rib.Segments.Count;

            for (int n = 0; n < segmentCount; n++)
            {
                IRibSegment segment = Rib.Segments[n];
                tempDict.Add(segment, segment.Items.ToList());
            }

            for (int n = 0; n < segmentCount; n++)
            {
                IRibSegment segment = Rib.Segments[n];
                List<IRibItem> segmentItems = tempDict[segment];
                int itemCount = segmentItems.Count;

                for (int index = 0; index < itemCount; index++)
                {
                    IRibItem item = segmentItems[index];

                    // The offset is measured from the other end of the segment: with a screen
                    // length of 100, an offset of 30 becomes 70.
                    item.RibSegmentOffset = segment.ScreenLength() - item.RibSegmentOffset;
                    if (item.FloatingLocation.HasValue)
                        item.FloatingLocation = item.CalculateFloatingLocation() - (Rib.ToNode.Location - new Point(0, 0));
                    if (item.Template.HasPropertyEnabled(RibItemTemplateBase.IsAlignedAlongSegmentProperty)
                    || item.Template.HasPropertyEnabled(RibItemTemplateBase.IsFanProperty)
                    || item.Template.HasPropertyEnabled(RibItemTemplateBase.IsWaterReducerProperty))
                        item.IsReversed = !item.IsReversed;
                    // Items move to the mirrored segment: with 3 segments, items of segment 0 go
                    // to segment 2 and segment 1 keeps its items.
                    item.RibSegment = Rib.Segments[segmentCount - n - 1];
                }
            }
        }

        /// <summary>
        /// The node objects keep their positions in the list. Only their locations and custom
        /// fields are swapped in mirror order, so with 3 nodes node 0 takes node 2's values.
        /// Attached properties are cleared on each node.
        /// </summary>
        private void ReverseInnerNodes()
        {
            List<Point> points = Rib.InnerNodes.Select(n => n.Location).ToList();
            List<FieldCollection> fields = Rib.InnerNodes.Select(n => n.CustomFields).ToList();
            for (int index = points.Count, i = 0; i < index; i++)
            {
                IRibInnerNode node = Rib.InnerNodes[i];
                node.Location = points[index - i - 1];
                node.CustomFields = fields[index - i - 1];
                node.ClearAttachedProperties();
            }
        }

        /// <summary>
        /// Only the new FromNode is registered as adjacent to the rib. The outer ends of the first
        /// and last segments are relinked to match the swapped nodes.
        /// </summary>
        private void ReverseEndNodes()
        {
            IRibEndNode fromNode = Rib.FromNode;
            IRibEndNode toNode = Rib.ToNode;
            Rib.FromNode = toNode;
            Rib.ToNode = fromNode;
            Rib.FromNode.AddAdjacentRib(Rib);
            Rib.FirstSegment.FromNode = toNode;
            Rib.LastSegment.ToNode = fromNode;
        }

        /// <summary>
        /// Indicator offsets are stored relative to FromNode. Each one is turned into an absolute
        /// position and then made relative to the old ToNode, which becomes FromNode: with FromNode
        /// at (0,0), ToNode at (100,0) and x = 20, the new x is -80.
        /// </summary>
        private void ReverceIndicatorsLocation()
        {
            var x = Rib.IndicatorsX();
            var y = Rib.IndicatorsY();
            if (x != null && y != null)
            {
                var absoluteX = Rib.FromNode.Location.X + x.Value;
                var absoluteY = Rib.FromNode.Location.Y + y.Value;
                var reversedX = absoluteX - Rib.ToNode.Location.X;
                var reversedY = absoluteY - Rib.ToNode.Location.Y;
                Rib.SetIndicatorsX(reversedX);
                Rib.SetIndicatorsY(reversedY);

                var xRefMark = Rib.IndicatorsRefMarkX();
                var yRefMark = Rib.IndicatorsRefMarkY();
                // Returning here also skips the segment index update below.
                if (xRefMark == null || yRefMark == null) return;
                var absoluteRefMarkX = Rib.FromNode.Location.X + xRefMark.Value;
                var absoluteRefMarkY = Rib.FromNode.Location.Y + yRefMark.Value;
                var reversedRefMarkX = absoluteRefMarkX - Rib.ToNode.Location.X;
                var reversedRefMarkY = absoluteRefMarkY - Rib.ToNode.Location.Y;
                Rib.SetIndicatorsRefMarkX(reversedRefMarkX);
                Rib.SetIndicatorsRefMarkY(reversedRefMarkY);
            }

            var segmentIndex = Rib.IndicatorsSegmentIndex();
            var segmentCount = Rib.Segments.Count;
            // Mirrors the segment index. The new offset is the length of the segment at the old
            // index minus the old offset.
            if (segmentIndex >= 0 && segmentIndex < segmentCount)
            {
                Rib.SetIndicatorsSegmentIndex(segmentCount - segmentIndex - 1);
                double indicatorsSegmentLength = Rib.Segments[segmentIndex].Length;
                Rib.SetIndicatorsSegmentOffset(indicatorsSegmentLength - Rib.IndicatorsSegmentOffset());
            }
        }

        /// <summary>
        /// Indicators and items are handled before the end nodes are swapped, because their
        /// calculations read the old ToNode.
        /// </summary>
        protected override bool ExecuteInternal()
        {
            _reverseHandlers.Clear();
            _reverseHandlers.AddRange(IoC.Default.GetAll<IRibReverseHandler>());
            for (int index = 0; index < _reverseHandlers.Count; index++)
            {
                _reverseHandlers[index].Reverse(Rib);
            }
            ReverceIndicatorsLocation();
            ReverseRibItems();
            ReverseInnerNodes();
            ReverseEndNodes();
            Rib.RefreshAll();
            IoC.Scene.RaiseVisualObjectChanged(Rib);
            return true;
        }

        protected override void UndoInternal()
        {
            ExecuteInternal();
        }

        /// <summary>
        /// Execute is called directly on each command, and the flag is cleared only after the
        /// reversal.
        /// </summary>
        public static void ReverseAllReversedRibs()
        {
            List<IRib> ribs = IoC.Scene.Ribs().ToList();
            for (int i = 0; i < ribs.Count; i++)
            {
                IRib rib = ribs[i];
                if (rib.IsReversed)
                {
                    new ReverseRibCommand(rib).Execute();
                    rib.IsReversed = false;
                }
            }
        }
    }
}
