/*
 * Lowest-priority fallback that moves any node by the drag's step vectors. When Shift is held at
 * the start of the drag, it also moves the node's reference marks. Move only records the start
 * point and the Shift state. Each MoveNext shifts the node by the step and sums the steps in
 * _vector, which Restore negates and replays to move the node back.
 */
using System;
using System.Linq;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    internal class NodeMovementHandler : IVisualObjectMovementHandler
    {
        #region IVisualObjectMovementHandler Members

        public double Priority
        {
            get
            {
                // Priority 1 makes this the fallback when no more specific handler claims the
                // node.
                return 1;
            }
        }

        private INode _node;
        private Point _initialLocation;
        private Vector _vector;
        private bool _refMarksAreDragged;

        public bool IsApplicable(IVisualObject visualObject, Point currentPosition)
        {
            // Accepts any node regardless of the press position.
            return visualObject is INode;
        }

        public bool Move(IVisualObject visualObject, Vector vector, Point newPosition)
        {
            if (visualObject == null)
            {
                throw new ArgumentNullException("visualObject");
            }

            _node = visualObject as INode;
            if (_node == null)
            {
                return false;
            }

            _initialLocation = newPosition - vector;
            // Shift is read once here and kept for the whole drag, and a null reading counts as
            // not pressed.
            _refMarksAreDragged = IoC.Navigator.ShiftIsPressed == true;
            return true;
        }

        public void MoveNext(Vector vector, Point newPosition)
        {
            if (_node == null)
            {
                return;
            }

            // Steps are accumulated so Restore can undo the total. Example: steps (5,0) then (3,2)
            // give _vector (8,2).
            _vector = Vector.Add(_vector, vector);
            _node.Location = Point.Add(_node.Location, vector);

            // When more than one reference mark and at least one node are selected, the marks are
            // left alone in this step.
            if (IoC.Scene.SelectedObjects.Count(item => item is INodeRefMark) > 1  &&
                IoC.Scene.SelectedObjects.Any(item => item is INode))
            {
                return;
            }
            MoveRefMarks(_refMarksAreDragged, vector, 1, false);
        }

        private void MoveRefMarks(bool marksAreDragged, Vector vector, int sign, bool onlySelected = false)
        {
            if (!marksAreDragged || !_node.RefMarks.Any())
            {
                return;
            }
            // Only the sign matters: any negative value becomes -1, and everything else becomes 1.
            sign = (sign < 0) ? -1 : 1;
            var refMarks = _node.RefMarks.ToList();
            for (int i = 0; i < refMarks.Count(); i++)
            {
                // With onlySelected false every mark moves, and with true only the selected ones
                // move.
                if (!onlySelected || refMarks[i].IsSelected)
                {
                    _node.SetRefMarkLocation(i, refMarks[i].Location + sign * vector, false);
                }
            }
        }

        public void Stop()
        {
        }

        public void Restore()
        {
            if (_node == null)
            {
                return;
            }

            // Negate flips _vector in place. MoveNext then shifts the node by the negated total,
            // so (8,2) becomes (-8,-2), and MoveNext ignores the position argument.
            _vector.Negate();
            MoveNext(_vector, _initialLocation);
        }

        public IVisualObjectMovementHandler CreateNew()
        {
            return new NodeMovementHandler();
        }

        #endregion
    }
}
