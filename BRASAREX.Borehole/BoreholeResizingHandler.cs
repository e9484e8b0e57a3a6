/*
 * Lets the user drag a pillared borehole's resize handle to change its pillar radius. IsApplicable
 * accepts the drag when the cursor is within 3 px of the handle. Move records the node and the
 * drag start and applies the first step. MoveNext recomputes the radius on each step, Restore
 * reapplies the start point, and Stop notifies the scene. State lives in fields, and CreateNew
 * supplies a fresh handler.
 */
using System;
using BRASAREX.WelmeRen.Common;
using Ninject;

namespace BRASAREX.Borehole
{
    internal class BoreholeResizingHandler : IVisualObjectMovementHandler
    {
        #region IVisualObjectMovementHandler Members

        public double Priority
        {
            get { return 10; }
        }

        public bool IsApplicable(IVisualObject visualObject, System.Windows.Point currentPosition)
        {
            var borehole = visualObject as INode;
            if (borehole == null)
                return false;
            if (borehole.ItemCode != Borehole.CodeValue)
                return false;
            if (!borehole.HasPillar())
                return false;

            if (borehole.AbsoluteLocation(Borehole.ResizingPointRelativePosition(borehole))
                .DistanceIsLessThan(currentPosition, 3))
                return true;
            return false;
        }

        public bool Move(IVisualObject visualObject, System.Windows.Vector vector, 
            System.Windows.Point newPosition)
        {
            if (visualObject == null)
                throw new ArgumentNullException("visualObject");

            _node = visualObject as INode;
            // The drag start is recovered by stepping back from the new position by the movement
            // vector.
            _initialLocation = newPosition - vector;

            if (_node == null)
                return false;
            MoveNext(vector, newPosition);
            return true;
        }

        public void MoveNext(System.Windows.Vector vector, System.Windows.Point newPosition)
        {
            if (_node == null)
                return;
            // The radius is the distance from the node center to the cursor. For example, center
            // (0,0) and cursor (30,40) give 50 px, which then pass through RoundPixelsToMms.
            _node.SetPillarRadius((newPosition - _node.Location).Length.RoundPixelsToMms());
        }

        public void Stop()
        {
            IoC.Scene.RaiseVisualObjectChanged(_node);
        }

        public void Restore()
        {
            if (_node == null)
                return;
            // Restore sets the radius to the distance between the center and the point where the
            // drag started.
            MoveNext(new System.Windows.Vector(), _initialLocation);
        }

        public IVisualObjectMovementHandler CreateNew()
        {
            return new BoreholeResizingHandler();
        }

        #endregion

        #region Data

        private INode _node;
        private System.Windows.Point _initialLocation;

        #endregion
    }
}
