/*
 * Rotates a node when the drag starts within RotationPointRadius of the rotation point defined by
 * its template. The angle is measured between straight up and the line from the node's location to
 * the pointer. It is recomputed from scratch on every move rather than accumulated. Move saves the
 * starting angle for Restore, and Stop raises one scene change notification for the node.
 */
using System;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    internal class NodeRotationHandler : IVisualObjectMovementHandler
    {
        #region IVisualObjectMovementHandler Members

        /// <summary>
        /// Hit radius in scene units around the template's rotation point, and the test includes
        /// the boundary.
        /// </summary>
        public const int RotationPointRadius = 3;

        public double Priority
        {
            get
            {
                // Priority 5 beats plain node movement (1), so pressing the rotation point rotates
                // the node instead of moving it.
                return 5;
            }
        }

        private INode _node;
        private double _initialRotationAngle;

        public bool IsApplicable(IVisualObject visualObject, Point currentLocation)
        {
            var node = visualObject as INode;
            if (node == null)
            {
                return false;
            }

            // Nodes without a template or without a rotation point cannot be rotated through this
            // handler.
            if (node.Template != null)
            {
                if (node.Template.RotationPoint.HasValue)
                {
                    // The template point is converted to scene coordinates before the distance
                    // test.
                    var rotationPoint = node.AbsoluteLocation(node.Template.RotationPoint.Value);
                    if (currentLocation.DistanceTo(rotationPoint) <= RotationPointRadius)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private double NewRotationAngle(Point newPosition)
        {
            // WPF's Y axis points down, so (0,-1) is straight up on screen. Vector.AngleBetween
            // returns a signed angle in degrees from -180 to 180: a pointer directly right of the
            // node gives 90, and directly left gives -90.
            var directlyUp = new Vector(0, -1);
            var newPositionVector = newPosition - _node.Location;
            var angle = Vector.AngleBetween(directlyUp, newPositionVector);
            return angle;
        }

        public static void RotateNode(INode node, double newRotationAngle)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            node.RotationAngle = newRotationAngle;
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

            _initialRotationAngle = _node.RotationAngle;
            // The first position is applied immediately, so the node turns as soon as the drag
            // starts.
            MoveNext(vector, newPosition);

            return true;
        }

        public void MoveNext(Vector vector, Point newPosition)
        {
            if (_node == null)
            {
                return;
            }

            var newRotationAngle = NewRotationAngle(newPosition);
            RotateNode(_node, newRotationAngle);
        }

        public void Stop()
        {
            if (_node == null)
            {
                return;
            }

            // The notification is sent once at the drop, not for every intermediate angle.
            IoC.Scene.RaiseVisualObjectChanged(_node);
        }

        public void Restore()
        {
            if (_node == null)
            {
                return;
            }

            // Undo resets the angle directly from the snapshot, without raising a notification.
            RotateNode(_node, _initialRotationAngle);
        }

        public IVisualObjectMovementHandler CreateNew()
        {
            return new NodeRotationHandler();
        }

        #endregion
    }
}
