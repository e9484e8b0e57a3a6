/*
 * Removes the first segment of a rib as an undoable scene command, or deletes the whole rib when
 * it has only one segment. Execution is refused when the rib's start node is shared with other
 * ribs. With several segments, the start node is moved onto the first segment's end, that inner
 * node is dropped and the segment's items are detached, and all of these are kept for undo. With
 * one segment, the work goes to a DeleteCommand, and undo chooses its branch by whether that
 * command exists.
 */
namespace BRASAREX.SchemaEditor
{
    using System.Collections.Generic;
    using System.Linq;
    using BRASAREX.WelmeRen.Common;

    internal class DeleteRibFirstSegmentCommand : SceneCommandBase
    {
        public DeleteRibFirstSegmentCommand(IRib rib)
        {
            if (rib is null)
            {
                throw new System.ArgumentNullException("rib");
            }

            Rib = rib;
        }

        public IRib Rib { get; private set; }

        /// <summary>
        /// Items taken off the removed segment; undo reattaches each one to whatever segment is
        /// first after the inner node is reinserted.
        /// </summary>
        private List<IRibItem> _deletedRibItems = new List<IRibItem>();

        private DeleteCommand _deleteWholeRibCommand;

        private IRibInnerNode _deletedInnerNode;
        private System.Windows.Point _initialFromNodeLocation;

        public override string DisplayName =>
            IoC.LanguageIsEnglish
                ? "Deleting the first segment of an airway"
                : "Удаление начального сегмента выработки";

        protected override bool ExecuteInternal()
        {
            // A start node with more than one adjacent rib links this rib to others, so nothing is
            // trimmed and false is returned.
            if (Rib.FromNode.AdjacentRibs.Count() > 1)
            {
                return false;
            }

            if (Rib.Segments.Count > 1)
            {
                // The item list is copied before the rib is changed, so the loop below runs over a
                // fixed set.
                List<IRibItem> itemsToDelete = Rib.FirstSegment.Items.ToList();

                // The old start location is kept for undo; the start node then takes the position
                // where the first segment ended, so the rib begins at its former first inner node.
                _initialFromNodeLocation = Rib.FromNode.Location;
                Rib.FromNode.Location = Rib.FirstSegment.ToNode.Location;
                _deletedInnerNode = Rib.InnerNodes[0];
                Rib.RemoveFirstInnerNode();

                for (int i = 0; i < itemsToDelete.Count; i++)
                {
                    IRibItem item = itemsToDelete[i];

                    _deletedRibItems.Add(item);
                    Rib.FirstSegment.RemoveItem(item, true);
                }
            }
            else
            {
                // With a single segment there is nothing to trim, so the whole rib is deleted and
                // the DeleteCommand is kept for undo.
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
                // The inner node goes back before the start location is restored, so that
                // FirstSegment below again refers to the restored segment.
                Rib.AddInnerNodeBeforeFirstSegment(_deletedInnerNode);
                Rib.FromNode.Location = _initialFromNodeLocation;

                IRibSegment segment = Rib.FirstSegment;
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
