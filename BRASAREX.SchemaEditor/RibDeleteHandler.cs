/*
 * Deletes a rib together with what depends on it. It first removes the rib's Id from every mine
 * section that holds it. It then deletes the rib's items and node reference marks through
 * DeleteCommands and unlinks the rib from both end nodes. Any end node left with no adjacent ribs
 * is deleted. Each step keeps what it needs, such as commands, nodes and sections, so that Restore
 * can rebuild in order: end nodes first, then the rib links, then items, reference marks and
 * section membership. The state belongs to one instance, and CreateNew supplies a fresh handler.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Удаление выработки
    /// </summary>
    class RibDeleteHandler : IVisualObjectDeleteHandler
    {
        //---VisualObjectHandler---
        public bool IsForInnerSelection
        {
            get { return false; }
        }
        public double Priority
        {
            get { return 1.0; }
        }
        public bool IsApplicable(IVisualObject visualObject)
        {
            return visualObject is IRib;
        }
        public bool Delete(IVisualObject visualObject)
        {
            // A null argument throws; an object that is not a rib returns false without any
            // change.
            if (visualObject == null)
                throw new ArgumentNullException("visualObject");

            _rib = visualObject as IRib;

            if (_rib == null)
                return false;

            DetachFromAllSections();
            DeleteRibItems();
            DeleteNodeRefMarks();
            DeleteFromNode();
            DeleteToNode();
            return true;
        }
        private void DeleteToNode()
        {
            if (_rib.ToNode != null)
            {
                // The node is remembered before unlinking so Restore can reattach the rib even if
                // the node itself gets deleted.
                _toNode = _rib.ToNode;
                _toNode.RemoveAdjacentRib(_rib);
                if (!_rib.ToNode.AdjacentRibs.Any())
                {
                    // A node left without ribs is deleted even when it is not deletable, and inner
                    // selection is ignored; the command is kept so Restore can undo it. A node
                    // that still has ribs is only re-rendered.
                    var deleteCommand = new DeleteCommand(_toNode) {DeleteEvenIfNotDeletable = true, IgnoreInnerSelection = true};
                    _ribEndNodeDeleteCommands.Add(deleteCommand);
                    deleteCommand.Execute();
                }
                else
                    _rib.ToNode.Render();
            }
        }
        private void DeleteFromNode()
        {
            if (_rib.FromNode == null)
                return;

            // The node is remembered before unlinking so Restore can reattach the rib even if the
            // node itself gets deleted.
            _fromNode = _rib.FromNode;
            _fromNode.RemoveAdjacentRib(_rib);

            if (!_rib.FromNode.AdjacentRibs.Any())
            {
                // A node left without ribs is deleted even when it is not deletable; the command
                // is kept so Restore can undo it.
                var deleteCommand = new DeleteCommand(_fromNode) {DeleteEvenIfNotDeletable = true, IgnoreInnerSelection = true};
                _ribEndNodeDeleteCommands.Add(deleteCommand);
                deleteCommand.Execute();
            }
            else
                _rib.FromNode.Render();
        }
        private void DeleteRibItems()
        {
            // Cleared first so Restore undoes only the item deletions made by this call.
            _ribItemDeleteCommands.Clear();

            // ToList copies the items first, so deletions made inside the loop do not change the
            // collection being enumerated.
            foreach (var ribItem in _rib.Items.ToList())
            {
                var deleteCommand = new DeleteCommand(ribItem);
                _ribItemDeleteCommands.Add(deleteCommand);
                deleteCommand.Execute();
            }
        }
        private void DeleteNodeRefMarks()
        {
            _nodeRefMarkDeleteCommands.Clear();
            // The reference marks are copied first for the same reason as the items.
            foreach (var refMark in _rib.NodeRefMarks.ToList())
            {
                var deleteCommand = new DeleteCommand(refMark);
                _nodeRefMarkDeleteCommands.Add(deleteCommand);
                deleteCommand.Execute();
            }
        }
        private void DetachFromAllSections()
        {
            // With no section registry there is nothing to detach.
            if (IoC.MineSections == null)
                return;

            var sections = IoC.MineSections.Sections.ToList();
            for (var i = 0; i < sections.Count; i++)
            {
                MineSection section = sections[i];
                // Only sections that held the rib's Id are changed and recorded, so Restore
                // re-adds the Id to just those.
                if (section.ContainsRib(_rib.Id))
                {
                    section.DeleteRib(_rib.Id);
                    _detachedSections.Add(section);
                }
            }
        }
        public void Restore()
        {
            // Restore does nothing unless Delete first found a rib.
            if (_rib == null)
                return;

            // End node deletions are undone first, so the nodes exist again before the rib is
            // linked back to them.
            foreach (var ribEndNodeDeleteCommand in _ribEndNodeDeleteCommands)
                ribEndNodeDeleteCommand.Undo();

            _fromNode.AddAdjacentRib(_rib);
            _fromNode.Render();

            _toNode.AddAdjacentRib(_rib);
            _toNode.Render();

            foreach (var ribItemDeleteCommand in _ribItemDeleteCommands)
                ribItemDeleteCommand.Undo();

            foreach (var nodeRefMarkDeleteCommand in _nodeRefMarkDeleteCommands)
                nodeRefMarkDeleteCommand.Undo();

            foreach (MineSection section in _detachedSections)
                section.AddRib(_rib.Id);

            // After every part is restored, both end nodes are rendered once more.
            _rib.FromNode.Render();
            _rib.ToNode.Render();
        }
        //-
        public IVisualObjectDeleteHandler CreateNew()
        {
            return new RibDeleteHandler();
        }
        //---
        IRib _rib;
        IRibEndNode _fromNode;
        IRibEndNode _toNode;
        readonly List<DeleteCommand> _ribItemDeleteCommands = new List<DeleteCommand>();
        readonly List<DeleteCommand> _nodeRefMarkDeleteCommands = new List<DeleteCommand>();
        readonly List<DeleteCommand> _ribEndNodeDeleteCommands = new List<DeleteCommand>();
        readonly List<MineSection> _detachedSections = new List<MineSection>();
        //-
    } // класс RibDeleteHandler
}
