/*
 * Drags a rib either as a whole or by a single node, with the mode chosen in IsApplicable from
 * where the pointer is pressed. Inner nodes are shifted directly. End nodes go through MoveCommand
 * objects that are created on the first step and extended on later ones, so Stop can end them and
 * Restore can undo them. Each step increments a counter stamped on every node it moves, so a node
 * reached twice in one step moves once. With Shift held at the start of a whole-rib drag, end
 * nodes shared with unselected ribs are replaced by copies, detaching the rib from those
 * neighbours.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Linq;
using System.Windows;

namespace BRASAREX.SchemaEditor
{
    internal class RibMovementHandler : IVisualObjectMovementHandler
    {
        /// <summary>
        /// The same key is written by RibEndNodeMovementHandler, so both handlers see each other's
        /// step marks.
        /// </summary>
        public const string MovementFlagName = "RibNodeWasMoved";

        private IRib _rib;
        private RibMotionModes _motionMode;
        private Vector _vector;
        private IRibNode _draggedNode;
        private int _movementStepIndex;
        /// <summary>
        /// Set once a disconnect has run, so nodes are copied at most once per handler.
        /// </summary>
        private bool _ribWasDisconnected;
        /// <summary>
        /// True only for the step started by Move, which is the only step that can disconnect.
        /// </summary>
        private bool _ribWasFirstMoved;
        private MoveCommand _fromNodeMovementCommand;
        /// <summary>
        /// Original end nodes kept when copies replace them, so Restore can reattach them.
        /// </summary>
        private IRibEndNode _initialFromNode;
        private MoveCommand _toNodeMovementCommand;
        private IRibEndNode _initialToNode;

        private IScene _scene;
        public IScene Scene
        {
            // Resolved from IoC on first use and cached afterwards.
            get { return _scene ?? (_scene = IoC.Scene); }
        }

        public double Priority => 1;

        public bool IsApplicable(IVisualObject visualObject, Point currentLocation)
        {
            _rib = visualObject as IRib;
            if (_rib == null)
                return false;

            _draggedNode = null;
            var ribNodes = _rib.AllNodes.ToList();
            for (int i = 0; i < ribNodes.Count; i++)
            {
                var ribNode = ribNodes[i];
                // The first node within half the rib thickness of the press selects node mode. For
                // example, with thickness 8 a press within 4 units of a node drags that node;
                // otherwise the whole rib moves.
                if (ribNode.Location.DistanceTo(currentLocation) <= _rib.Thickness / 2)
                {
                    _draggedNode = ribNode;
                    _motionMode = RibMotionModes.RibNode;
                    return true;
                }
            }

            _motionMode = RibMotionModes.Rib;
            return true;
        }

        public bool Move(IVisualObject visualObject, Vector vector, Point newPosition)
        {
            if (visualObject == null)
                throw new ArgumentNullException(nameof(visualObject));

            _rib = visualObject as IRib;
            if (_rib == null)
                return false;

            _vector = vector;
            _ribWasFirstMoved = true;
            MoveRib(vector);
            return true;
        }

        public void MoveNext(Vector vector, Point newPosition)
        {
            _vector = Vector.Add(_vector, vector);
            _ribWasFirstMoved = false;
            MoveRib(vector);
        }

        public void Stop()
        {
            _fromNodeMovementCommand?.StopExecuting();
            _toNodeMovementCommand?.StopExecuting();
            IoC.Scene.RaiseVisualObjectChanged(_rib);
        }

        private void MoveRib(Vector vector)
        {
            // On a layer hidden from the schema, a step moves nothing and leaves the counter
            // unchanged.
            if (!_rib.Layer.IsVisibleOnSchema) return;

            _movementStepIndex++;

            switch (_motionMode)
            {
                case RibMotionModes.RibNode:
                    if (_draggedNode != null)
                        MoveRibNode(_draggedNode, vector);
                    break;
                case RibMotionModes.Rib:
                    if (_ribWasFirstMoved)
                        DisconnectRibIfNecessary();

                    _rib.AllNodes.ToList().ForEach(delegate (IRibNode ribNode)
                    {
                        MoveRibNode(ribNode, vector);
                    });
                    break;
                default:
                    throw new InvalidOperationException();
            }

            _rib.UpdateGeometry();
        }

        private void MoveRibNode(IRibNode ribNode, Vector vector)
        {
            // A node already stamped with this step's number is skipped, so a node listed twice or
            // already moved elsewhere moves once.
            if ((int?)ribNode[MovementFlagName] == _movementStepIndex)
                return;

            if (ribNode is IRibInnerNode)
            {
                ribNode.Location = Point.Add(ribNode.Location, vector);
                ribNode[MovementFlagName] = _movementStepIndex;
                return;
            }

            if (ribNode == _rib.FromNode)
            {
                if (_fromNodeMovementCommand == null)
                {
                    // The first step creates and executes the command, and later steps extend it
                    // with ExecuteOnceMore.
                    _fromNodeMovementCommand = new MoveCommand(_rib.FromNode, vector, default(Point));
                    _fromNodeMovementCommand.Execute();
                }
                else
                {
                    _fromNodeMovementCommand.ExecuteOnceMore(vector, default(Point));
                }
            }

            // FromNode and ToNode are checked separately, so each end node gets its own command.
            if (ribNode != _rib.ToNode)
                return;

            if (_toNodeMovementCommand == null)
            {
                _toNodeMovementCommand = new MoveCommand(_rib.ToNode, vector, default(Point));
                _toNodeMovementCommand.Execute();
            }
            else
            {
                _toNodeMovementCommand.ExecuteOnceMore(vector, default(Point));
            }
        }

        private void DisconnectRibIfNecessary()
        {
            if (IoC.Navigator.ShiftIsPressed == true && !_ribWasDisconnected)
            {
                // An end node is copied only if it joins more than one rib and at least one of
                // those ribs is unselected. If every neighbour is selected, they all move together
                // and the node stays shared.
                if (_rib.FromNode.AdjacentRibs.Count() > 1 && _rib.FromNode.AdjacentRibs.Any(r => !Scene.IsSelected(r)))
                {
                    _initialFromNode = _rib.FromNode;
                    // The copy takes the original's layer level and is added to the scene, and the
                    // original is kept in a field for Restore.
                    _rib.FromNode = (IRibEndNode)_rib.FromNode.Copy(false, false);
                    _rib.FromNode.SetLayerLevel(_initialFromNode.LayerLevel);
                    Scene.AddVisualObject(_rib.FromNode);
                }
                if (_rib.ToNode.AdjacentRibs.Count() > 1 && _rib.ToNode.AdjacentRibs.Any(r => !Scene.IsSelected(r)))
                {
                    _initialToNode = _rib.ToNode;
                    _rib.ToNode = (IRibEndNode)_rib.ToNode.Copy(false, false);
                    _rib.ToNode.SetLayerLevel(_initialToNode.LayerLevel);
                    Scene.AddVisualObject(_rib.ToNode);
                }
                _ribWasDisconnected = true;
            }
        }

        public void Restore()
        {
            if (_rib == null)
                return;

            // The negated sum is used only for inner nodes below. End nodes are reverted by
            // undoing their commands instead.
            _vector.Negate();

            if (_fromNodeMovementCommand != null)
                _fromNodeMovementCommand.Undo();

            // The copied end node is removed from the rib and deleted, and the original node is
            // reattached.
            if (_initialFromNode != null)
            {
                var nodeToRemove = _rib.FromNode;
                _rib.FromNode = _initialFromNode;
                DeleteCommand.DeleteVisualObject(nodeToRemove);
            }

            if (_toNodeMovementCommand != null)
                _toNodeMovementCommand.Undo();

            if (_initialToNode != null)
            {
                var nodeToRemove = _rib.ToNode;
                _rib.ToNode = _initialToNode;
                DeleteCommand.DeleteVisualObject(nodeToRemove);
            }

            // In rib mode every inner node moves back. In node mode only an inner dragged node
            // moves back, because an end node was already handled by its command.
            switch (_motionMode)
            {
                case RibMotionModes.Rib:
                    foreach (var ribInnerNode in _rib.InnerNodes)
                        ribInnerNode.Location = Point.Add(ribInnerNode.Location, _vector);
                    break;
                case RibMotionModes.RibNode:
                    if (_draggedNode is IRibInnerNode)
                        _draggedNode.Location = Point.Add(_draggedNode.Location, _vector);
                    break;
            }

            IoC.Scene.RaiseVisualObjectChanged(_rib);
            _rib.UpdateGeometry();
        }

        public IVisualObjectMovementHandler CreateNew()
        {
            return new RibMovementHandler();
        }
    }
}
