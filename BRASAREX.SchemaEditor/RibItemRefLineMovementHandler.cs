/*
 * Drags the point where a rib item's reference line meets a rib, sliding it along nearby visible
 * ribs. The item never floats. IsApplicable accepts only a selected ref line whose on-rib point
 * lies within RefLinePointRadius of the pointer, and only when the item is the sole and last
 * selected object. Its Priority is 10, against 1 for the other movement handlers shown. Move saves
 * the segment and offset, MoveNext re-snaps on each new pointer location, and Restore puts both
 * back.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Linq;
using System.Windows;

namespace BRASAREX.SchemaEditor
{
    internal class RibItemRefLineMovementHandler : IVisualObjectMovementHandler
    {
        /// <summary>
        /// Hit radius, in scene units, around the item's point on its rib within which a press can
        /// start this drag.
        /// </summary>
        public const double RefLinePointRadius = 2.0;

        private IRibItem _ribItem;
        private IRibSegment _initialSegment;
        private double _initialOffset;

        public double Priority => 10;

        public bool IsApplicable(IVisualObject visualObject, Point currentLocation)
        {
            // IsApplicable also stores the item in the field. Move assigns the field again before
            // using it.
            _ribItem = visualObject as IRibItem;
            if (_ribItem == null)
                return false;

            if (!_ribItem.RefLineIsSelected)
                return false;

            if (!_ribItem.CalculateLocationOnRib().DistanceIsLessThan(currentLocation, RefLinePointRadius))
                return false;

            return IoC.Scene.LastSelected == _ribItem && IoC.Scene.SelectedObjects.Count() == 1;
        }

        public bool Move(IVisualObject visualObject, Vector vector, Point newLocation)
        {
            if (visualObject == null)
                throw new ArgumentNullException(nameof(visualObject));

            _ribItem = visualObject as IRibItem;
            if (_ribItem == null)
                return false;

            _initialSegment = _ribItem.RibSegment;
            _initialOffset = _ribItem.RibSegmentOffset;

            MoveRibItem(newLocation);

            return true;
        }

        private void MoveRibItem(Point newLocation)
        {
            if (_ribItem.Rib == null || _ribItem.RibSegment == null)
                return;

            // A rib on a layer hidden from the schema makes the step do nothing.
            if (!_ribItem.Rib.Layer.IsVisibleOnSchema) return;

            IRibSegment nearestSegment = null;
            Point nearestPoint;
            double nearestPointDistance = Double.MaxValue;

            // Candidates are ribs that IsInside accepts for a 20-unit square centred on the
            // pointer. Invisible ones are skipped in the loop.
            var nearRect = new Rect(new Point(newLocation.X - 10, newLocation.Y - 10), new Point(newLocation.X + 10, newLocation.Y + 10));
            var ribs = IoC.Scene.Ribs().Where(r => r.IsInside(nearRect)).ToList();
            for (int j = 0; j < ribs.Count; j++)
            {
                var nearRib = ribs[j];
                if (!nearRib.IsVisible)
                    continue;

                var ribSegment = nearRib.ClosestSegment(newLocation, out nearestPoint);
                if (!nearestPoint.DistanceIsLessThan(newLocation, nearestPointDistance))
                    continue;

                nearestPointDistance = newLocation.DistanceTo(nearestPoint);
                nearestSegment = ribSegment;
            }

            // Unlike RibItemMovementHandler there is no distance limit. The item attaches to the
            // nearest candidate, and with none it simply stays put for this step.
            if (nearestSegment == null) return;
            _ribItem.RibSegment = nearestSegment.Rib.ClosestSegment(newLocation, out nearestPoint);
            // The offset is measured from the chosen segment's FromNode to the projected point on
            // it.
            _ribItem.RibSegmentOffset = nearestPoint.DistanceTo(_ribItem.RibSegment.FromNode.Location);
        }

        public void MoveNext(Vector vector, Point newLocation)
        {
            if (_ribItem == null)
                return;

            MoveRibItem(newLocation);
        }

        public void Stop()
        {

        }

        public void Restore()
        {
            if (_ribItem == null)
                return;

            // Only segment and offset are restored, because this handler never changes the
            // floating location.
            _ribItem.RibSegment = _initialSegment;
            _ribItem.RibSegmentOffset = _initialOffset;
        }

        public IVisualObjectMovementHandler CreateNew()
        {
            return new RibItemRefLineMovementHandler();
        }
    }
}
