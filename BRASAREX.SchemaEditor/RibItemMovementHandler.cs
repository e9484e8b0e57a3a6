/*
 * Drags a rib item that is the only selected object. Each pointer location is tested against
 * nearby visible ribs: if one is close enough, the item snaps onto it; otherwise the item floats
 * relative to its original rib's start node. Move records the segment, offset and floating
 * location before the first step so Restore can put all three back. MoveNext repeats the same snap
 * test for each new pointer location, always starting from the current pointer rather than from an
 * accumulated vector.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Linq;
using System.Windows;

namespace BRASAREX.SchemaEditor
{
    internal class RibItemMovementHandler : IVisualObjectMovementHandler
    {
        private IRibItem _ribItem;
        private IRibSegment _initialSegment;
        private double _initialOffset;
        private Point? _initialFloatingLocation;

        /// <summary>
        /// Snap tolerance added to half the rib thickness. It is 15 by default and replaced in Move
        /// for each drag.
        /// </summary>
        public double MinFloatingDistance { get; private set; }

        public double Priority => 1;

        public RibItemMovementHandler()
        {
            MinFloatingDistance = 15;
        }

        public bool IsApplicable(IVisualObject visualObject, Point currentLocation)
        {
            if (!(visualObject is IRibItem))
                return false;

            return IoC.Scene.LastSelected == visualObject && IoC.Scene.SelectedObjects.Count() == 1;
        }

        public bool Move(IVisualObject visualObject, Vector vector, Point newLocation)
        {
            if (visualObject == null)
                throw new ArgumentNullException(nameof(visualObject));

            _ribItem = visualObject as IRibItem;
            if (_ribItem == null)
                return false;

            // For example, a perimeter width of 20 gives 10. With a rib thickness of 6, the item
            // then snaps within 3 + 10 = 13 units of the nearest point.
            MinFloatingDistance = _ribItem.Perimeter().Width / 2;

            _initialSegment = _ribItem.RibSegment;
            _initialOffset = _ribItem.RibSegmentOffset;
            _initialFloatingLocation = _ribItem.FloatingLocation;

            MoveRibItem(newLocation);

            return true;
        }

        private void MoveRibItem(Point newLocation)
        {
            // An item not attached to a rib, or a rib on a layer hidden from the schema, ignores
            // the step entirely.
            if (_ribItem.Rib == null || _ribItem.RibSegment == null)
                return;

            if (!_ribItem.Rib.Layer.IsVisibleOnSchema) return;

            IRibSegment nearestSegment = null;
            Point nearestPoint;
            double nearestPointDistance = Double.MaxValue;

            // Candidate ribs are those IsInside accepts for a 20-unit square centred on the
            // pointer.
            var nearRect = new Rect(new Point(newLocation.X - 10, newLocation.Y - 10), new Point(newLocation.X + 10, newLocation.Y + 10));
            var ribs = IoC.Scene.Ribs().Where(r => r.IsInside(nearRect)).ToList();
            for (int j = 0; j < ribs.Count; j++)
            {
                var nearRib = ribs[j];
                if (!nearRib.IsVisible)
                    continue;

                var ribSegment = nearRib.ClosestSegment(newLocation, out nearestPoint);
                // Keeps the closest point found so far. Because the distance starts at MaxValue,
                // the first visible candidate is always taken.
                if (!nearestPoint.DistanceIsLessThan(newLocation, nearestPointDistance))
                    continue;

                nearestPointDistance = newLocation.DistanceTo(nearestPoint);
                nearestSegment = ribSegment;
            }

            if (nearestSegment != null && (nearestPointDistance < ((nearestSegment.Rib.Thickness / 2.0) + MinFloatingDistance)))
            {
                // The segment is looked up again on the winning rib. The offset is the distance
                // from that segment's FromNode to the projected point.
                _ribItem.RibSegment = nearestSegment.Rib.ClosestSegment(newLocation, out nearestPoint);
                _ribItem.RibSegmentOffset = nearestPoint.DistanceTo(_ribItem.RibSegment.FromNode.Location);
                _ribItem.FloatingLocation = null;
            }
            else
            {
                // The floating location is stored relative to the initial rib's FromNode, and
                // segment and offset revert to their start values. For example, a pointer at
                // (120,80) with FromNode at (100,50) stores (20,30).
                _ribItem.FloatingLocation = newLocation - (Vector)_initialSegment.Rib.FromNode.Location;
                _ribItem.RibSegment = _initialSegment;
                _ribItem.RibSegmentOffset = _initialOffset;
            }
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

            _ribItem.RibSegment = _initialSegment;
            _ribItem.RibSegmentOffset = _initialOffset;
            _ribItem.FloatingLocation = _initialFloatingLocation;
            // After the three values are restored, the item recomputes its drawn location from
            // them.
            _ribItem.RecalculateLocation();
        }

        public IVisualObjectMovementHandler CreateNew()
        {
            return new RibItemMovementHandler();
        }
    }
}
