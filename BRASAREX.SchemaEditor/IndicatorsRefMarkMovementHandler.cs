/*
 * Drags the reference mark of an object's indicators, or the mark of a rib inner node, when the
 * press lands within 2 units of a mark that has a location. As in the indicator handler,
 * IsApplicable stores the target that Move, MoveNext and Restore use. Move snapshots the mark
 * coordinates. Each move passes the pointer through the object's coercion and stores it relative
 * to the object's zero point, and Restore writes the snapshot back.
 */
using System;
using System.Linq;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    internal class IndicatorsRefMarkMovementHandler : IVisualObjectMovementHandler
    {
        #region IVisualObjectMovementHandler Members

        /// <summary>
        /// Priority 11 beats the indicator handler (10), so a press near both the mark and the
        /// indicators drags the mark.
        /// </summary>
        public double Priority
        {
            get
            {
                return 11;
            }
        }

        private IVisualObjectWithIndicators _visualObject;
        private double? _initialRefMarkX;
        private double? _initialRefMarkY;

        public bool IsApplicable(IVisualObject visualObject, Point currentLocation)
        {
            // The target is remembered here for the later Move, MoveNext and Restore calls.
            _visualObject = visualObject as VisualObjectWithIndicators;
            if (_visualObject == null || !_visualObject.HasIndicators())
            {
                return false;
            }

            var relativeZero = _visualObject.IndicatorsRelativeZero();

            var markLocation = _visualObject.IndicatorsRefMarkLocation();
            // IndicatorsRefMarkLocation is nullable, and an object without a placed mark is
            // skipped rather than hit-tested.
            if (markLocation != null && currentLocation.DistanceIsLessThan(markLocation.Value, 2))
            {
                return true;
            }

            var rib = visualObject as IRib;
            if (rib != null)
            {
                // The first inner node whose mark is within 2 units replaces the rib as the
                // target.
                var innerNodes = rib.InnerNodes.ToList();
                for (int i = 0; i < innerNodes.Count; i++)
                {
                    var innerNode = innerNodes[i];
                    markLocation = innerNode.IndicatorsRefMarkLocation();
                    if (markLocation != null && currentLocation.DistanceIsLessThan(markLocation.Value, 2))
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

            // Taken before the first change, so Restore can undo the whole drag.
            _initialRefMarkX = _visualObject.IndicatorsRefMarkX();
            _initialRefMarkY = _visualObject.IndicatorsRefMarkY();

            MoveIndicatorsRefMark(newPosition);
            return true;
        }

        public void MoveNext(Vector vector, Point newPosition)
        {
            MoveIndicatorsRefMark(newPosition);
        }

        private void MoveIndicatorsRefMark(Point newPosition)
        {
            // The object may adjust the pointer before it is stored, so the mark can end somewhere
            // other than under the cursor.
            newPosition = _visualObject.CoerceRefMarMarkLocationWhenMoving(newPosition);

            var relativeZero = _visualObject.IndicatorsRelativeZero();
            // Stored as an offset from relativeZero. A pointer at (30,25) with zero (10,10) stores
            // (20,15).
            var vector = newPosition - relativeZero;

            _visualObject.SetIndicatorsRefMarkX(vector.X);
            _visualObject.SetIndicatorsRefMarkY(vector.Y);
        }


        public void Stop()
        {
        }

        public void Restore()
        {
            if (_visualObject == null)
            {
                return;
            }

            // Null snapshot values are written back as null, restoring a mark that had no explicit
            // position.
            _visualObject.SetIndicatorsRefMarkX(_initialRefMarkX);
            _visualObject.SetIndicatorsRefMarkY(_initialRefMarkY);
        }

        public IVisualObjectMovementHandler CreateNew()
        {
            return new IndicatorsRefMarkMovementHandler();
        }

        #endregion
    }
}
