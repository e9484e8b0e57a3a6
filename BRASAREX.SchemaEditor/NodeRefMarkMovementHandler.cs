/*
 * Drags one node reference mark and can undo the drag. IsApplicable remembers the mark, so it must
 * run before Move, which returns false without one. Move and every MoveNext shift the mark by the
 * step vector and add that step to a running total; Restore negates the total and applies it
 * through MoveNext in a single step.
 */
using System;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Drags a single reference mark of a node; marks of a position node are excluded.
    /// </summary>
    internal class NodeRefMarkMovementHandler : IVisualObjectMovementHandler
    {
        #region IVisualObjectMovementHandler Members

        public const int RefMarkRadius = 6;

        /// <summary>
        /// Priority 7 ranks above node rotation (5) and node movement (1) but below the indicator
        /// label and mark handlers (10, 11, 15).
        /// </summary>
        public double Priority
        {
            get
            {
                return 7;
            }
        }

        private INodeRefMark _currentRefMark;
        private Point _initialLocation;
        private Vector _vector;
        private int? _draggedRefMarkIndex;

        /// <summary>
        /// The cursor position is not checked, so any reference mark whose node is not a position
        /// node matches.
        /// </summary>
        public bool IsApplicable(IVisualObject visualObject, Point currentPosition)
        {
            var refMark = visualObject as INodeRefMark;
            if (refMark == null)
            {
                return false;
            }

            if (refMark.Node.IsPosition())
            {
                return false;
            }

            _currentRefMark = refMark;
            return true;
        }

        public bool Move(IVisualObject visualObject, Vector vector, Point newPosition)
        {
            if (visualObject == null)
            {
                throw new ArgumentNullException("visualObject");
            }

            // Unlike the node handler, Move applies the first step immediately.
            _initialLocation = newPosition - vector;

            if (_currentRefMark == null)
            {
                return false;
            }
            MoveNext(vector, newPosition);
            return true;
        }

        public void MoveNext(Vector vector, Point newPosition)
        {
            if (_currentRefMark == null)
            {
                return;
            }

            // Steps are summed for undo: steps (3,0) then (2,1) leave _vector at (5,1), and
            // Restore then moves the mark by (-5,-1).
            _vector = Vector.Add(_vector, vector);
            _currentRefMark.Location = Point.Add(_currentRefMark.Location, vector);
        }

        public void Stop()
        {
        }

        public void Restore()
        {
            if (_currentRefMark == null)
            {
                return;
            }

            // Undo moves the mark back by the negated sum of all steps taken.
            _vector.Negate();
            MoveNext(_vector, _initialLocation);
        }

        public IVisualObjectMovementHandler CreateNew()
        {
            return new NodeRefMarkMovementHandler();
        }

        #endregion
    }
}
