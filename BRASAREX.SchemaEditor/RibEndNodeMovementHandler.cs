/*
 * Drags a rib end node through a fixed sequence. Move starts the drag, and MoveNext applies each
 * further step. Stop raises a change and may combine the node with others on its layer level.
 * Restore undoes that combine and moves the node back by the summed vector.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Linq;
using System.Windows;

namespace BRASAREX.SchemaEditor
{
    internal class RibEndNodeMovementHandler : IVisualObjectMovementHandler
    {
        private IRibEndNode _ribEndNode;
        /// <summary>
        /// Running sum of every step vector since Move. Restore negates it to return the node to
        /// where it started.
        /// </summary>
        private Vector _vector;
        /// <summary>
        /// Step counter stamped on the node, so a single step moves the node at most once.
        /// </summary>
        private int _movementStepIndex;
        private RibEndNodeCombineCommand _combineCommand;

        public double Priority => 1;

        public bool IsApplicable(IVisualObject visualObject, Point currentLocation)
        {
            return visualObject is IRibEndNode;
        }

        public bool Move(IVisualObject visualObject, Vector vector, Point newPosition)
        {
            if (visualObject == null)
                throw new ArgumentNullException(nameof(visualObject));

            _ribEndNode = visualObject as IRibEndNode;
            if (_ribEndNode == null)
                return false;

            _vector = vector;
            MoveRibEndNode(vector);
            return true;
        }

        public void MoveNext(Vector vector, Point newPosition)
        {
            _vector = Vector.Add(_vector, vector);
            MoveRibEndNode(vector);
        }

        public void Stop()
        {
            if (_ribEndNode.LayerLevel == null)
                return;

            IoC.Scene.RaiseVisualObjectChanged(_ribEndNode);

            if (!_ribEndNode.LayerLevel.Contains(_ribEndNode))
                return;

            // No combine is run when more than ten objects are selected.
            if (IoC.Scene.SelectedObjects.Count() > 10)
                return;

            _combineCommand = new RibEndNodeCombineCommand(_ribEndNode, true);
            _combineCommand.Execute();
        }

        private void MoveRibEndNode(Vector vector)
        {
            _movementStepIndex++;
            // If the node already carries this step's number under the key RibMovementHandler also
            // writes, the shift is skipped. For example, counter 3 and flag 3 means no move.
            if ((int?)_ribEndNode["RibNodeWasMoved"] != _movementStepIndex)
            {
                _ribEndNode.Location = Point.Add(_ribEndNode.Location, vector);
                _ribEndNode["RibNodeWasMoved"] = _movementStepIndex;
            }
        }

        public void Restore()
        {
            if (_ribEndNode == null)
                return;

            // The return move goes through MoveRibEndNode, which bumps the counter first. That
            // makes the flag differ, so the shift is applied.
            _vector.Negate();
            if (_combineCommand != null)
                _combineCommand.Undo();

            MoveRibEndNode(_vector);
            IoC.Scene.RaiseVisualObjectChanged(_ribEndNode);
        }

        public IVisualObjectMovementHandler CreateNew()
        {
            return new RibEndNodeMovementHandler();
        }
    }
}
