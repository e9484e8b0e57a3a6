/*
 * An undoable scene command that scales the selected ribs, nodes and their ref marks about the
 * schema center by a positive factor. ExecuteInternal sorts the objects by type. It converts each
 * point from screen coordinates to east/north coordinates through IoC.Geolocation, scales it there
 * and converts it back. It then refreshes the schema, sends the factor through the message
 * mediator and redraws the scene. Undo runs the same path with the reciprocal factor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Shell.Services.MessageService.Messages;
using BRASAREX.SchemaEditor.Scene.Commands.Transformations.TransformationService;

namespace BRASAREX.SchemaEditor
{
    internal class ScaleObjectsCommand : SceneCommandBase
    {
        #region Fields

        /// <summary>
        /// The command's own copy of the caller's list, so later additions or removals in that list
        /// do not change what is scaled. The objects themselves are shared.
        /// </summary>
        private readonly List<IVisualObject> _editedObjects = new List<IVisualObject>();
        private double _scaleFactor;
        private readonly ObjectCoordinatesTransformationService _objectCoordinatesTransformationService = new ObjectCoordinatesTransformationService();

        #endregion

        #region .ctor
        
        public ScaleObjectsCommand(List<IVisualObject> editedObjects, double scaleFactor)
        {
            if (editedObjects == null)
                throw new ArgumentNullException("editedObjects");
            // Zero is also excluded because undo divides 1 by the factor.
            if (scaleFactor <= 0)
                throw new ArgumentOutOfRangeException("scaleFactor");

            _editedObjects.Clear();
            _editedObjects.AddRange(editedObjects);

            _scaleFactor = scaleFactor;
        }

        #endregion
        
        public override string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Scaling the schema" : "Масштабирование схемы"; }
        }

        #region Execution

        protected override bool ExecuteInternal()
        {
            // A factor of 1 changes nothing, so the command reports no effect. Comparing against
            // Double.Epsilon amounts to exact equality here.
            if (Math.Abs(_scaleFactor - 1)<Double.Epsilon)
                return false;

            // The center is computed from the objects' current positions on every run, including
            // undo.
            var schemeCenter = RotateObjectsCommand.SchemaCenterInPhysicalCoordinates(_editedObjects, false);

            var ribs = new List<IRib>();
            var nodes = new List<INode>();
            var nodeRefMarks = new List<INodeRefMark>();

            foreach (var obj in _editedObjects)
            {
                var rib = obj as IRib;

                if (rib != null)
                {
                    ribs.Add(rib);
                    continue;
                }
                var node = obj as INode;

                if (node != null)
                {
                    nodes.Add(node);
                    continue;
                }

                // Objects that are not a rib, node or ref mark are ignored. An object implementing
                // IRib is handled only as a rib.
                if (obj is INodeRefMark)
                    nodeRefMarks.Add((INodeRefMark)obj);
            }

            RescaleRibs(ribs, schemeCenter);
            RescaleNodes(nodes, schemeCenter);

            // Ref marks selected on their own are not moved here, only passed to the refresh. Ref
            // marks attached to selected nodes are moved in RescaleNodes.
            MoveObjectsCommand.RefreshSchema(ribs, nodes, nodeRefMarks);

            IoC.MessageMediator.Send(new ChangeSchemeScaleFactorMessage(_scaleFactor));

            #region Рендеринг сцены

            IoC.Scene.Refresh();

            #endregion

            // Returns true when anything was moved. A selection holding only ref marks still sends
            // the message and refreshes, but returns false.
            return ribs.Any() || nodes.Any();
        }
        #endregion


        #region Rescale helpers
        private Point ScalePoint(Point screenXY, double elevation, Point center)
        {
            var geolocationService = IoC.Geolocation;
            var eastNorthPoint = geolocationService.NorthEast(screenXY, elevation);
            // For example, center (100, 200), east/north point (110, 190) and factor 2 give (120,
            // 180).
            var scaledEastNorthPoint = new Point(ScaledXCoordinate(eastNorthPoint.X,center), ScaledYCoordinate(eastNorthPoint.Y,center));
            var scaledScreenXy = geolocationService.ScreenXY(scaledEastNorthPoint, elevation);
            return scaledScreenXy;
        }

        private double ScaledXCoordinate(double oldCoordinateX, Point schemeCenter)
        {
            return schemeCenter.X + (oldCoordinateX - schemeCenter.X) * _scaleFactor;
        }

        private double ScaledYCoordinate(double oldCoordinateY, Point schemeCenter)
        {
            return schemeCenter.Y + (oldCoordinateY - schemeCenter.Y) * _scaleFactor;
        }


        private void RescaleRibs(IList<IRib> ribs, Point schemeCenter)
        {
            // Keyed by node id so that an end node shared by several ribs is scaled once. Scaling
            // it once per rib would apply the factor repeatedly.
            var allEdgeNodes = new Dictionary<Guid, IRibEndNode>();

            foreach (var rib in ribs)
            {
                foreach (var innerNode in rib.InnerNodes)
                    innerNode.Location = ScalePoint(innerNode.Location, innerNode.Elevation, schemeCenter);

                if (!allEdgeNodes.ContainsKey(rib.FromNode.Id))
                    allEdgeNodes.Add(rib.FromNode.Id, rib.FromNode);
                if (!allEdgeNodes.ContainsKey(rib.ToNode.Id))
                    allEdgeNodes.Add(rib.ToNode.Id, rib.ToNode);
            }
            foreach (var edgeNode in allEdgeNodes.Values.ToList())
                edgeNode.Location = ScalePoint(edgeNode.Location, edgeNode.Elevation, schemeCenter);

            // Runs after every end node has moved, so UpdateGeometry sees the final positions.
            foreach (var rib in ribs)
            {
                rib.UpdateGeometry();
                foreach (var item in rib.Items)
                {
                    // Offsets along the segment grow with the factor; an offset of 3 becomes 6 at
                    // factor 2.
                    item.RibSegmentOffset = item.RibSegmentOffset * _scaleFactor;
                    item.Render(true);
                }
                foreach (var item in rib.NodeRefMarks)
                {
                    item.RibSegmentOffset = item.RibSegmentOffset * _scaleFactor;
                    item.Render(true);
                }
            }
        }

        private void RescaleNodes(IEnumerable<INode> nodes, Point schemeCenter)
        {
            foreach (var node in nodes)
            {
                // These node kinds keep their place and are not scaled.
                if (ObjectCoordinatesTransformationService.CheckNodeIsTable(node) ||
                    ObjectCoordinatesTransformationService.CheckNodeIsImage(node) ||
                    ObjectCoordinatesTransformationService.CheckNodeIsLegend(node) ||
                    ObjectCoordinatesTransformationService.CheckNodeIsNorthward(node) ||
                    ObjectCoordinatesTransformationService.CheckNodeIsListOfConventions(node))
                    continue;

                // The elevation is read first, used for every conversion of this node, and written
                // back after the move.
                var nodeElevation = node.Elevation;

                var polygonPointsInPhysicalCoordinates = new List<Point>();
                if (ObjectCoordinatesTransformationService.CheckNodeIsPolygon(node))
                {
                    // Polygon points are read before the node's location changes, scaled with the
                    // node's elevation, and saved after the move.
                    var polygonPoints = ObjectCoordinatesTransformationService.GetPolygonPointsInAbsoluteCoordinates(node);
                    polygonPointsInPhysicalCoordinates.AddRange(polygonPoints.Select(polygonPoint =>
                        ScalePoint(polygonPoint, nodeElevation, schemeCenter)));
                }

                node.Location = ScalePoint(node.Location, nodeElevation, schemeCenter);
                node.Elevation = nodeElevation;

                if (ObjectCoordinatesTransformationService.CheckNodeIsPolygon(node))
                {
                    _objectCoordinatesTransformationService.SavePolygonPoints(node, polygonPointsInPhysicalCoordinates);
                }

                foreach (var nodeRefMark in node.RefMarks)
                {
                    // Each ref mark is converted with its own elevation, not the node's.
                    nodeRefMark.Location = ScalePoint(nodeRefMark.Location, nodeRefMark.Elevation, schemeCenter);
                }

                node.RefreshTemplate();
            }
        }

        /// <summary>
        /// Undo reuses execution with the reciprocal factor; 2 becomes 0.5. The factor is put
        /// back afterwards, so a redo after undo scales by the original factor again.
        /// </summary>
        protected override void UndoInternal()
        {
            _scaleFactor = 1 / _scaleFactor;
            // This run also sends the reciprocal factor in ChangeSchemeScaleFactorMessage and
            // recomputes the center from the already scaled objects.
            ExecuteInternal();
            _scaleFactor = 1 / _scaleFactor;
        }
        #endregion
    }
}
