/*
 * Drags the indicator label of an object with indicators, or of one of a rib's inner nodes, when
 * the press lands within 2 units of it. IsApplicable picks the target and stores it in
 * _visualObject, so it must run on the same instance before Move. Move snapshots the indicator
 * offset and the reference-mark coordinates. Each MoveIndicators call then rewrites them from the
 * pointer position. Dropping near the automatic reference-mark position clears all four values,
 * and Restore writes the snapshot back for undo.
 */
using System;
using System.Linq;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    internal class IndicatorsMovementHandler : IVisualObjectMovementHandler
    {
        #region IVisualObjectMovementHandler Members

        /// <summary>
        /// Priority 10 ranks this handler above node rotation (5) and node movement (1) but below
        /// the reference-mark (11) and rib-indicator (15) handlers when MoveCommand picks the
        /// highest-priority applicable handler.
        /// </summary>
        public double Priority
        {
            get
            {
                return 10;
            }
        }

        private IVisualObjectWithIndicators _visualObject;

        /// <summary>
        /// Snapshot taken in Move and written back by Restore. The values are nullable because an
        /// object may have no explicit offset or mark, and nulls are restored as they were.
        /// </summary>
        private double? _initialRelativeX;
        private double? _initialRelativeY;
        private double? _initialRefMarkX;
        private double? _initialRefMarkY;

        public bool IsApplicable(IVisualObject visualObject, Point currentLocation)
        {
            // Side effect: the chosen target is remembered here and used later by Move, MoveNext
            // and Restore.
            _visualObject = visualObject as VisualObjectWithIndicators;
            if (_visualObject == null || !_visualObject.HasIndicators())
            {
                return false;
            }

            var markLocation = _visualObject.IndicatorsLocation();
            // The object's own indicators are hit-tested first with a 2-unit radius, so they win
            // over any inner node.
            if (currentLocation.DistanceIsLessThan(markLocation, 2))
            {
                return true;
            }

            var rib = visualObject as IRib;
            if (rib != null)
            {
                // Inner nodes are checked in order, and the first one within 2 units becomes the
                // target instead of the rib.
                var innerNodes = rib.InnerNodes.ToList();
                for (int i = 0; i < innerNodes.Count; i++)
                {
                    var innerNode = innerNodes[i];
                    markLocation = innerNode.IndicatorsLocation();
                    if (currentLocation.DistanceIsLessThan(markLocation, 2))
                    {
                        _visualObject = innerNode;
                        return true;
                    }
                }
            }

            return false;
        }

        public bool Move(IVisualObject visualObject, Vector vector, Point newPosition)
        {
            if (visualObject == null)
            {
                throw new ArgumentNullException("visualObject");
            }

            // The snapshot is taken from the remembered target, not from the argument, before any
            // change is made.
            _initialRelativeX = _visualObject.IndicatorsX();
            _initialRelativeY = _visualObject.IndicatorsY();
            _initialRefMarkX = _visualObject.IndicatorsRefMarkX();
            _initialRefMarkY = _visualObject.IndicatorsRefMarkY();

            MoveIndicators(newPosition);
            return true;
        }

        public void MoveNext(Vector vector, Point newPosition)
        {
            MoveIndicators(newPosition);
        }

        private void MoveIndicators(Point newPosition)
        {
            var autoLocation = _visualObject.IndicatorsRefMarkAutoLocation();
            // Snapping: when the pointer comes within 2 units of the automatic reference-mark
            // position, the explicit offsets are cleared. The current mark coordinates are copied
            // into _initialRefMark* before being nulled, so a later call in Auto mode can pin the
            // mark there again.
            if (newPosition.DistanceIsLessThan(autoLocation, 2))
            {
                _visualObject.SetIndicatorsX(null);
                _visualObject.SetIndicatorsY(null);
                _initialRefMarkX = _visualObject.IndicatorsRefMarkX();
                _initialRefMarkY = _visualObject.IndicatorsRefMarkY();
                _visualObject.SetIndicatorsRefMarkX(null);
                _visualObject.SetIndicatorsRefMarkY(null);
                return;
            }

            var relativeZero = _visualObject.IndicatorsRelativeZero();
            // In Auto mode the reference mark is pinned explicitly while the indicators move. It
            // uses the saved coordinates if both exist, otherwise the automatic location relative
            // to relativeZero. Example: autoLocation (50,40) with relativeZero (10,10) gives a
            // mark at (40,30).
            if (_visualObject.IndicatorsLocationMode == IndicatorLocationModes.Auto)
            {
                Point markLocation;
                if (_initialRefMarkX.HasValue && _initialRefMarkY.HasValue)
                {
                    markLocation = new Point(_initialRefMarkX.Value, _initialRefMarkY.Value);
                }
                else
                {
                    markLocation = autoLocation - (Vector)relativeZero;
                }
                _visualObject.SetIndicatorsRefMarkX(markLocation.X);
                _visualObject.SetIndicatorsRefMarkY(markLocation.Y);
            }

            // Indicator offsets are stored relative to relativeZero. A pointer at (25,18) with
            // zero (10,10) stores X=15, Y=8.
            var relativeVector = newPosition - relativeZero;
            _visualObject.SetIndicatorsX(relativeVector.X);
            _visualObject.SetIndicatorsY(relativeVector.Y);
        }


        /// <summary>
        /// Nothing needs finishing at the drop, because the values are already written during the
        /// drag.
        /// </summary>
        public void Stop()
        {
        }

        public void Restore()
        {
            if (_visualObject == null)
            {
                return;
            }

            // Undo writes back all four snapshot values, including nulls.
            _visualObject.SetIndicatorsX(_initialRelativeX);
            _visualObject.SetIndicatorsY(_initialRelativeY);

            _visualObject.SetIndicatorsRefMarkX(_initialRefMarkX);
            _visualObject.SetIndicatorsRefMarkY(_initialRefMarkY);
        }

        /// <summary>
        /// Returns an instance with no target and no snapshot.
        /// </summary>
        public IVisualObjectMovementHandler CreateNew()
        {
            return new IndicatorsMovementHandler();
        }

        #endregion
    }
}
