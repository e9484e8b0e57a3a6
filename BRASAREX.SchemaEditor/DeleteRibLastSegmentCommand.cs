/*
 * Removes the last segment of a rib as an undoable scene command, or deletes the whole rib when
 * only one segment remains. It is the end-side mirror of the first-segment command. Execution is
 * refused when the rib's end node joins other ribs. Otherwise the end node moves to where the last
 * segment began, the last inner node is removed and the segment's items are detached, all of them
 * saved for undo. A single-segment rib is handed to a DeleteCommand.
 */
namespace BRASAREX.SchemaEditor
{
    using System.Collections.Generic;
    using System.Linq;
    using BRASAREX.WelmeRen.Common;

    internal class DeleteRibLastSegmentCommand : SceneCommandBase
    {
        public DeleteRibLastSegmentCommand(IRib rib)
        {
            if (rib is null)
            {
                throw new System.ArgumentNullException("rib");
            }

            Rib = rib;
        }

        public IRib Rib { get; private set; }

        /// <summary>
        /// Items detached from the removed last segment, reattached by undo to the rib's restored
        /// last segment.
        /// </summary>
        private List<IRibItem> _deletedRibItems = new List<IRibItem>();

        private DeleteCommand _deleteWholeRibCommand;

        private IRibInnerNode _deletedInnerNode;
        private System.Windows.Point _initialToNodeLocation;

        public override string DisplayName =>
            IoC.LanguageIsEnglish
                ? "Deleting the last segment of an airway"
                : "Удаление конечного сегмента выработки";

        protected override bool ExecuteInternal()
        {
            // An end node with more than one adjacent rib connects this rib to others, so the
            // command does nothing and reports false.
            if (Rib.ToNode.AdjacentRibs.Count() > 1)
            {
                return false;
            }

            if (Rib.Segments.Count > 1)
            {
                // Snapshot of the items taken before the inner node is removed, so the removal
                // loop works on a stable list.
                List<IRibItem> itemsToDelete = Rib.LastSegment.Items.ToList();

                // The end location is saved first; the node is then placed at the last segment's
                // start, which is the last inner node's position.
                _initialToNodeLocation = Rib.ToNode.Location;
                Rib.ToNode.Location = Rib.LastSegment.FromNode.Location;
                // The last inner node is at index Count - 1 and is kept so undo can add it back
                // after the last segment.
                _deletedInnerNode = Rib.InnerNodes[Rib.InnerNodes.Count - 1];
                Rib.RemoveLastInnerNode();

                for (int i = 0; i < itemsToDelete.Count; i++)
                {
                    IRibItem item = itemsToDelete[i];

                    _deletedRibItems.Add(item);
                    Rib.LastSegment.RemoveItem(item, true);
                }
            }
            else
            {
                _deleteWholeRibCommand = new DeleteCommand(Rib);
                _deleteWholeRibCommand.Execute();
            }

            Rib.RefreshAll();

            return true;
        }

        protected override void UndoInternal()
        {
            if (_deleteWholeRibCommand is null)
            {
                // Reinserting the inner node comes first so that LastSegment is the restored
                // segment when the items are reassigned.
                Rib.AddInnerNodeAfterLastSegment(_deletedInnerNode);
                Rib.ToNode.Location = _initialToNodeLocation;

                IRibSegment segment = Rib.LastSegment;

                for (int i = 0; i < _deletedRibItems.Count; i++)
                {
                    _deletedRibItems[i].RibSegment = segment;
                }
            }
            else
            {
                _deleteWholeRibCommand.Undo();
            }

            Rib.RefreshAll();
        }
    }
}
