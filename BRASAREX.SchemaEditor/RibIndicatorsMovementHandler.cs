/*
 * Slides a rib's indicators along the rib and flips them between its two sides, for Shift-drags of
 * selected indicators placed in Auto mode. The pointer is matched to the closest segment to get a
 * segment index and an offset from that segment's start node. The pointer's side of the segment
 * line chooses Top or Bottom. Move snapshots index, offset and side for Restore, and a scene
 * change is raised only when the side changes.
 */
using System;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    internal class RibIndicatorsMovementHandler : IVisualObjectMovementHandler
    {
        #region IVisualObjectMovementHandler Members

        public double Priority
        {
            get
            {
                // Priority 15 is higher than the indicator (10), reference-mark (11), rotation (5)
                // and node (1) handlers, so this handler wins whenever its conditions hold.
                return 15;
            }
        }

        private IRib _rib;
        private int _initialSegmentIndex;
        private double _initialSegmentOffset;
        private IndicatorLocations _initialLocation;

        public bool IsApplicable(IVisualObject visualObject, Point currentLocation)
        {
            // The rib is stored even when a later check fails, and Move relies on this field
            // rather than on its argument.
            _rib = visualObject as IRib;
            if (_rib == null)
            {
                return false;
            }

            if (!_rib.HasIndicators())
            {
                return false;
            }

            // ShiftIsPressed is compared to true, so a null reading counts as not pressed.
            if (IoC.Navigator.ShiftIsPressed != true)
            {
                return false;
            }

            if (!_rib.IndicatorsAreSelected)
            {
                return false;
            }

            if (_rib.IndicatorsLocationMode != IndicatorLocationModes.Auto)
            {
                return false;
            }

            return true;
        }

        public bool Move(IVisualObject visualObject, Vector vector, Point newPosition)
        {
            if (visualObject == null)
            {
                throw new ArgumentNullException("visualObject");
            }

            // Index, offset and side are captured before the first change so Restore can return to
            // them.
            _initialSegmentIndex = _rib.IndicatorsSegmentIndex();
            _initialSegmentOffset = _rib.IndicatorsSegmentOffset();
            _initialLocation = ObjectWithIndicators.IndicatorsLocation(_rib);

            MoveIndicators(newPosition);
            return true;
        }

        public void MoveNext(Vector vector, Point newPosition)
        {
            MoveIndicators(newPosition);
        }

        private void MoveIndicators(Point newPosition)
        {
            if (_rib == null)
            {
                return;
            }

            // ClosestSegment also returns a point through closestSegmentPoint, and the offset is
            // the distance from the segment's FromNode to that point. Example: a returned point of
            // (40,0) on a segment starting at (0,0) gives offset 40.
            var closestSegment = _rib.ClosestSegment(newPosition, out Point closestSegmentPoint);
            _rib.SetIndicatorsSegmentIndex(_rib.Segments.IndexOf(closestSegment));
            _rib.SetIndicatorsSegmentOffset(closestSegment.FromNode.Location.DistanceTo(closestSegmentPoint));

            // The side before the update, compared at the end to decide whether to notify.
            var currentLocation = ObjectWithIndicators.IndicatorsLocation(_rib);

            var fromNodePosition = closestSegment.FromNode.Location;
            var toNodePosition = closestSegment.ToNode.Location;
            // For a non-vertical segment the side comes from PointIsAboveLine. A vertical segment
            // has equal X, so a point at or left of it is Bottom and a point right of it is Top.
            if (Math.Abs(fromNodePosition.X - toNodePosition.X) > double.Epsilon)
            {
                if (!newPosition.PointIsAboveLine(fromNodePosition, toNodePosition))
                {
                    _rib.SetIndicatorsLocation(IndicatorLocations.Bottom);
                }
                else
                {
                    _rib.SetIndicatorsLocation(IndicatorLocations.Top);
                }
            }
            else
            {
                if (newPosition.X <= fromNodePosition.X)
                {
                    _rib.SetIndicatorsLocation(IndicatorLocations.Bottom);
                }
                else
                {
                    _rib.SetIndicatorsLocation(IndicatorLocations.Top);
                }
            }

            // Index and offset changes alone raise no notification here.
            if (ObjectWithIndicators.IndicatorsLocation(_rib) != currentLocation)
            {
                IoC.Scene.RaiseVisualObjectChanged(_rib);
            }

        }


        public void Stop()
        {
        }

        public void Restore()
        {
            if (_rib == null)
            {
                return;
            }

            // Undo writes the three snapshot values back without raising a scene change.
            _rib.SetIndicatorsSegmentIndex(_initialSegmentIndex);
            _rib.SetIndicatorsSegmentOffset(_initialSegmentOffset);
            _rib.SetIndicatorsLocation(_initialLocation);
        }

        public IVisualObjectMovementHandler CreateNew()
        {
            return new RibIndicatorsMovementHandler();
        }

        #endregion
    }
}
