/*
 * Converts a scene between screen and physical (north/east) coordinates around a projection
 * change, and restores view state afterwards. SavePhysicalCoordinates first walks every rib node
 * and then selected plain nodes (positions, polygons, notes, grids, northward markers). It
 * replaces their locations through the geolocation service's NorthEast and keeps their ref-mark
 * points in a static list. RestorePhysicalCoordinates maps everything back with ScreenXY,
 * re-renders it, empties that list and recomputes the ground rotation angle, so a save must come
 * before each restore. Indicator offsets and layer visibility have their own save and restore
 * pairs so they survive the redraw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media.Media3D;
using BRASAREX.WelmeRen.Common;
using BRASAREX.SchemaEditor.Scene.Commands.Transformations.TransformationService;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Abstract, so its protected save and restore pairs serve derived commands; each restore
    /// relies on state that the matching save leaves behind.
    /// </summary>
    internal abstract class SetProjectionCommand : SceneCommandBase
    {
        /// <summary>
        /// Holds, per object, the indicator X, Y, ref-mark X and ref-mark Y as read by
        /// SaveIndicatorLocation; any of the four may be null and is written back as null.
        /// </summary>
        private readonly Dictionary<IVisualObjectWithIndicators, Tuple<double?, double?, double?, double?>> _indicatorLocations = new Dictionary<IVisualObjectWithIndicators, Tuple<double?, double?, double?, double?>>();

        /// <summary>
        /// Static, so every instance shares it. SaveObjectsCoordinates fills it with each node's
        /// ref marks in physical coordinates, and only the finally block of
        /// RestoreCoordinatesOfObjects empties it. A node added twice before a restore makes the
        /// Single lookup there throw.
        /// </summary>
        private static readonly List<(INode Node, (Point Point, double Elevation)[] refMarks)> PhysCoordinatesRefMarks = new List<(INode Node, (Point Point, double Elevation)[] refMarks)>();

        /// <summary>
        /// Склонение схемы
        /// </summary>
        public double OldOZDistortion { get; protected set; }

        /// <summary>
        /// Склонение схемы
        /// </summary>
        public double NewOZDistortion { get; protected set; }

        /// <summary>
        /// Endpoints of the line whose screen direction gives the ground rotation; the defaults
        /// form a 100-unit segment along positive Y. CalculateNorthDirectionAngle replaces both
        /// with their ScreenXY images, so a later call starts from those.
        /// </summary>
        protected Point3D SourcePointFrom { get; set; } = new Point3D(0, 0, 0);
        protected Point3D SourcePointTo { get; set; } = new Point3D(0, 100, 0);

        public ProjectionTypes OldProjectionType { get; protected set; }

        public bool TransformRibs { get; set; }

        /// <summary>
        /// Maps the two source points to screen space at elevation zero and measures that segment
        /// against a screen segment pointing up. It stores the result, in degrees within [0, 360),
        /// as the ground rotation screen angle.
        /// </summary>
        public void CalculateNorthDirectionAngle()
        {
            IGeolocationService geo = IoC.Geolocation;

            // переводим в экранные координаты
            var from = geo.ScreenXY(new Point(SourcePointFrom.X, SourcePointFrom.Y), 0);
            SourcePointFrom = new Point3D(from.X, from.Y, 0);

            var to = geo.ScreenXY(new Point(SourcePointTo.X, SourcePointTo.Y), 0);
            SourcePointTo = new Point3D(to.X, to.Y, 0);

            var stretchedLine1 = new Point(SourcePointFrom.X, SourcePointFrom.Y);
            var stretchedLine2 = new Point(SourcePointTo.X, SourcePointTo.Y);

            // строим как будто на себя
            var nullPoint = new Point(0, 0);
            // Screen Y grows downward, so (0, -100) points up from the origin.
            var nnorthPoint = new Point(0, -100);

            var angle = AngleBetween2Lines(stretchedLine1, stretchedLine2, nullPoint, nnorthPoint);

            geo.GroundRotationScreenAngle = angle;
        }

        /// <summary>
        /// Each line's angle is Atan2 of its Y change over the negated X change. The difference is
        /// converted to degrees and moved into [0, 360) by adding 360 once when it is negative.
        /// Example: A from (0,0) to (100,0) gives Atan2(0,-100)=180°, the upward B gives
        /// Atan2(-100,0)=-90°, so the result is 270.
        /// </summary>
        private static double AngleBetween2Lines(Point A1, Point A2, Point B1, Point B2)
        {
            var angle1 = Math.Atan2(A2.Y - A1.Y, A1.X - A2.X);
            var angle2 = Math.Atan2(B2.Y - B1.Y, B1.X - B2.X);
            var resultAngle = RadianToDegree(angle1 - angle2);
            if (resultAngle < 0)
            {
                resultAngle += 360;
            }
            return resultAngle;
        }

        private static double RadianToDegree(double angle)
        {
            return angle * (180.0 / Math.PI);
        }

        protected void SavePhysicalCoordinates()
        {
            IoC.Scene.UnsetVisibleArea();

            //Сохраняем координаты выносок для костыля с неотображающимися выносками
            List<IRib> ribsList = IoC.Scene.Ribs().ToList();
            foreach (IRib rib in ribsList)
            {
                // Ref-mark positions are recalculated, then each item's and node ref mark's
                // segment offset is taken from its relative offset, so RestorePhysicalCoordinates
                // can copy it back after the nodes move.
                rib.CalculateRefMarkLocation();
                foreach (var ribItem in rib.Items)
                {
                    ribItem.RibSegmentOffset = ribItem.RibSegmentRelativeOffset;
                }

                foreach (var nodeRefMark in rib.NodeRefMarks)
                {
                    nodeRefMark.RibSegmentOffset = nodeRefMark.RibSegmentRelativeOffset;
                }
            }

            // A node shared by several ribs appears in each rib's AllNodes. The set applies
            // NorthEast only once per node, since a second pass would convert coordinates that are
            // already physical.
            var ribProcessedNodes = new HashSet<IRibNode>();
            IGeolocationService geo = IoC.Geolocation;
            for (var ribIndex = 0; ribIndex < ribsList.Count; ribIndex++)
            {
                var ribNodes = ribsList[ribIndex].AllNodes.ToList();

                for (var nodeIndex = 0; nodeIndex < ribNodes.Count; nodeIndex++)
                {
                    IRibNode ribNode = ribNodes[nodeIndex];
                    if (!ribProcessedNodes.Contains(ribNode))
                    {
                        // переводим координаты всех в Физические
                        ribNode.Location = geo.NorthEast(ribNode.Location, ribNode.Elevation);
                        ribProcessedNodes.Add(ribNode);
                    }
                }
            }

            // Rib nodes are done first; the plain nodes follow, and their ref marks go into the
            // static list.
            SaveObjectsCoordinates(IoC.Geolocation, IoC.Scene.AllNodes());
        }

        /// <summary>
        /// Walks IoC.Scene.AllNodes() and converts only positions or position copies, polygons,
        /// notes, grids and northward nodes. Polygon points are read in absolute coordinates while
        /// the node still has its screen location, converted with the node's elevation and stored
        /// through SavePolygonPoints. The shared list is cleared after each polygon so points never
        /// carry over.
        /// </summary>
        private static void SaveObjectsCoordinates(IGeolocationService service, IEnumerable<IVisualObject> objects)
        {
            ObjectCoordinatesTransformationService transformationService = new();
            List<Point> polygonCoordinates = new();

            foreach (var node in IoC.Scene.AllNodes())
            {
                if (ObjectCoordinatesTransformationService.CheckNodeIsPositionOrPositionCopy(node) ||
                    ObjectCoordinatesTransformationService.CheckNodeIsPolygon(node) || ObjectCoordinatesTransformationService.CheckNodeIsNote(node) ||
                    ObjectCoordinatesTransformationService.CheckNodeIsGrid(node) || ObjectCoordinatesTransformationService.CheckNodeIsNorthward(node))
                {
                    if (ObjectCoordinatesTransformationService.CheckNodeIsPolygon(node))
                    {
                        var tempPolygonCoordinates = ObjectCoordinatesTransformationService.GetPolygonPointsInAbsoluteCoordinates(node);
                        polygonCoordinates.AddRange(tempPolygonCoordinates.Select(polygonPoint => service.NorthEast(polygonPoint, node.Elevation)));
                        node.Location = service.NorthEast(node.Location, node.Elevation);

                        transformationService.SavePolygonPoints(node, polygonCoordinates);
                        polygonCoordinates.Clear();
                    }
                    else
                    {
                        node.Location = service.NorthEast(node.Location, node.Elevation);
                    }

                    (Point Point, double Elevation)[] refMarks;
                    // Each ref mark is converted with its own elevation, not the node's, and kept
                    // in index order so the restore can set the marks back by position.
                    refMarks = GetRefMarks(node);

                    PhysCoordinatesRefMarks.Add((node, refMarks));
                }
            }
            
            (Point Point, double Elevation)[] GetRefMarks(INode node)
            {
                return node.RefMarks.Select(refMark =>
                {
                    var absoluteLocation = refMark.Location;
                    return (Point: service.NorthEast(absoluteLocation, refMark.Elevation), Elevation: refMark.Elevation);
                }).ToArray();
            }
        }

        /// <summary>
        /// Clears first, because the dictionary's Add throws on a key that is already present; a
        /// rib item reached twice in one pass would still throw.
        /// </summary>
        protected void SaveIndicatorsLocations()
        {
            _indicatorLocations.Clear();
            List<IRib> ribsList = IoC.Scene.Ribs().ToList();
            foreach (IRib rib in ribsList)
            {
                SaveIndicatorLocation(rib);
                foreach (IRibItem ribItem in rib.Items)
                {
                    SaveIndicatorLocation(ribItem);
                }
            }
        }

        /// <summary>
        /// Writes back each saved value as it stands, nulls included. The dictionary is not cleared
        /// here, so the same snapshot can be restored again until the next save.
        /// </summary>
        protected void RestoreIndicatorsLocations()
        {
            foreach (var item in _indicatorLocations)
            {
                IVisualObjectWithIndicators visualObject = item.Key;
                double? x = item.Value.Item1;
                double? y = item.Value.Item2;
                double? xRefMark = item.Value.Item3;
                double? yRefMark = item.Value.Item4;

                ObjectWithIndicators.SetIndicatorsX(visualObject, x);
                ObjectWithIndicators.SetIndicatorsY(visualObject, y);
                ObjectWithIndicators.SetIndicatorsRefMarkX(visualObject, xRefMark);
                ObjectWithIndicators.SetIndicatorsRefMarkY(visualObject, yRefMark);
            }
        }

        private void SaveIndicatorLocation(IVisualObjectWithIndicators visualObject)
        {
            double? x = ObjectWithIndicators.IndicatorsX(visualObject);
            double? y = ObjectWithIndicators.IndicatorsY(visualObject);
            double? xRefMark = ObjectWithIndicators.IndicatorsRefMarkX(visualObject);
            double? yRefMark = ObjectWithIndicators.IndicatorsRefMarkY(visualObject);
            Tuple<double?, double?, double?, double?> location = Tuple.Create(x, y, xRefMark, yRefMark);
            _indicatorLocations.Add(visualObject, location);
        }

        /// <summary>
        /// Reverses SavePhysicalCoordinates. Rib nodes go back through ScreenXY once each and every
        /// rib rebuilds its geometry. Item and ref-mark offsets are then returned, the plain nodes
        /// and their ref marks are restored, and the north angle is recomputed. It needs the static
        /// ref-mark list filled by an earlier save.
        /// </summary>
        protected void RestorePhysicalCoordinates()
        {
            var ribProcessedNodes = new HashSet<IRibNode>();
            IGeolocationService geoService = IoC.Geolocation;

            var ribsList = IoC.Scene.Ribs().ToList();
            for (var ribIndex = 0; ribIndex < ribsList.Count; ribIndex++)
            {
                IRib rib = ribsList[ribIndex];
                var ribNodes = rib.AllNodes.ToList();
                for (var nodeIndex = 0; nodeIndex < ribNodes.Count; nodeIndex++)
                {
                    IRibNode ribNode = ribNodes[nodeIndex];
                    if (!ribProcessedNodes.Contains(ribNode))
                    {
                        ribNode.Location = geoService.ScreenXY(ribNode.Location, ribNode.Elevation);
                        ribProcessedNodes.Add(ribNode);
                    }
                }

                // Geometry is rebuilt for each rib right after its nodes move, before the offsets
                // below are applied again.
                rib.UpdateGeometry();
                rib.RefreshAll();
            }

            foreach (var rib in ribsList)
            {
                foreach (var item in rib.Items)
                {
                    if (double.IsNaN(item.RibSegmentRelativeOffset))
                    {
                        item.RibSegmentRelativeOffset = 0;
                    }

                    // The offset copied from the relative offset during the save becomes the
                    // relative offset again, and the item is redrawn.
                    item.RibSegmentRelativeOffset = item.RibSegmentOffset;
                    ((IVisualObject)item).Render(false);
                }

                foreach (INodeRefMark nodeRefMark in rib.NodeRefMarks)
                {
                    if (double.IsNaN(nodeRefMark.RibSegmentRelativeOffset))
                    {
                        nodeRefMark.RibSegmentRelativeOffset = 0;
                    }

                    nodeRefMark.RibSegmentRelativeOffset = nodeRefMark.RibSegmentOffset;
                    ((IVisualObject)nodeRefMark).Render(false);
                }
            }

            RestoreCoordinatesOfObjects();

            CalculateNorthDirectionAngle();
        }

        /// <summary>
        /// For each node kind the save converted, converts the location back with ScreenXY, sets
        /// each ref mark from its saved physical point, and renders the node. The finally block
        /// empties the static list even if a lookup throws, so a failed restore leaves no stale
        /// entries for the next save.
        /// </summary>
        private static void RestoreCoordinatesOfObjects()
        {
            void RestoreNodeCoordinates(INode node, IGeolocationService geoService)
            {
                node.Location = geoService.ScreenXY(node.Location, node.Elevation);
                SetUpNewRefMarksLocation(node, geoService);
            }

            void SetUpNewRefMarksLocation(INode node, IGeolocationService geoService)
            {
                // Single throws unless the node was saved exactly once. The array must hold at
                // least as many points as the node now has ref marks, or the index below runs out
                // of range.
                var refMarkPoints = PhysCoordinatesRefMarks
                    .Single(n => n.Node == node).refMarks
                    .Select(refMark => geoService.ScreenXY(refMark.Point, refMark.Elevation)).ToArray();
                for (var i = 0; i < node.RefMarks.Count(); i++)
                {
                    Point[] newPoints = refMarkPoints;
                    node.SetRefMarkLocation(i, newPoints[i], true);
                }
            }

            try
            {
                IGeolocationService geoService = IoC.Geolocation;
                var transformationService = new ObjectCoordinatesTransformationService();

                foreach (var node in IoC.Scene.AllNodes())
                {
                    if (ObjectCoordinatesTransformationService.CheckNodeIsPositionOrPositionCopy(node) ||
                        ObjectCoordinatesTransformationService.CheckNodeIsPolygon(node) || ObjectCoordinatesTransformationService.CheckNodeIsNote(node) ||
                        ObjectCoordinatesTransformationService.CheckNodeIsGrid(node) || ObjectCoordinatesTransformationService.CheckNodeIsNorthward(node))
                    {
                        if (ObjectCoordinatesTransformationService.CheckNodeIsPolygon(node))
                        {
                            // Polygon points are read before RestoreNodeCoordinates moves the
                            // node, the same order the save uses.
                            var polygonCoordinates = ObjectCoordinatesTransformationService.GetPolygonPointsInAbsoluteCoordinates(node)
                                .Select(polygonPoint => geoService.ScreenXY(polygonPoint, node.Elevation)).ToList();
                            RestoreNodeCoordinates(node, geoService);
                            transformationService.SavePolygonPoints(node, polygonCoordinates);
                        }
                        else
                        {
                            RestoreNodeCoordinates(node, geoService);
                        }

                        ((IVisualObject)node).Render(true);
                    }
                }
            }
            finally
            {
                PhysCoordinatesRefMarks.Clear();
            }
        }


        /// <summary>
        /// Pairs each ref mark's index with its location made absolute through the node, giving the
        /// old positions that SetRefMarksNewPositions expects.
        /// </summary>
        private static List<Tuple<int, Point>> GetAllRefMarksAbsoluteLocation(INode node)
        {
            var refMarkList = new List<Tuple<int, Point>>();

            for (int i = 0; i < node.RefMarks.ToList().Count; i++)
            {
                var refMark = node.RefMarks.ToList()[i];
                refMarkList.Add(Tuple.Create(i, node.AbsoluteLocation(refMark.Location)));
            }

            return refMarkList;
        }

        /// <summary>
        /// For each ref-mark index, takes the saved point with that index, shifts it by the node's
        /// move, and sets it only when a relative location comes back. An index with no saved point
        /// leaves oldPoint null, which makes GetRealScreenRefMarkPoint throw.
        /// </summary>
        private static void SetRefMarksNewPositions(INode node, IReadOnlyCollection<Tuple<int, Point>> oldRefMarksPoint, Point oldNodeLocation)
        {
            var oldRefMarks = node.RefMarks.ToList();

            for (var markIndex = 0; markIndex < oldRefMarks.Count(); markIndex++)
            {
                Point? oldPoint = oldRefMarksPoint.FirstOrDefault(f => f.Item1 == markIndex)?.Item2;
                Point? realScreenRefMarkLocation = GetRealScreenRefMarkPoint(node, oldPoint, oldNodeLocation);
                if (realScreenRefMarkLocation.HasValue)
                {
                    node.SetRefMarkLocation(markIndex, realScreenRefMarkLocation.Value, false);
                }
            }
        }

        /// <summary>
        /// Turns every layer off, raises a change event for each, and returns each layer with its
        /// previous flag for RestoreLayersVisibility.
        /// </summary>
        public static IEnumerable<(ILayer Layer, bool IsVisible)> HideLayersVisibilityAndSaveState()
        {
            IoC.Scene.IsAllLayersVisible = false;
            List<(ILayer Layer, bool IsVisible)> layerVisibleState = new();
            foreach (var layer in IoC.Scene.Layers)
            {
                layerVisibleState.Add((layer, layer.IsVisibleOnSchema));
                layer.IsVisibleOnSchema = false;
                IoC.Scene.RaiseVisualObjectChanged(layer);
            }

            return layerVisibleState;
        }

        /// <summary>
        /// Reuses the sequence when it is already an array, otherwise copies it once so it is not
        /// enumerated twice. Indicator locations in those layers are refreshed before the
        /// visibility flags are set back.
        /// </summary>
        public static void RestoreLayersVisibility(IEnumerable<(ILayer Layer, bool IsVisible)> layerVisibleState)
        {
            IoC.Scene.IsAllLayersVisible = true;
            (ILayer Layer, bool IsVisible)[] layerVisibleStateArray = layerVisibleState as (ILayer Layer, bool IsVisible)[] ?? layerVisibleState.ToArray();
            IoC.Scene.RefreshIndicatorsLocationInLayer(layerVisibleStateArray.Select(s => s.Layer));
            foreach (var state in layerVisibleStateArray)
            {
                (ILayer layer, bool isVisible) = state;
                layer.IsVisibleOnSchema = isVisible;
                IoC.Scene.RaiseVisualObjectChanged(layer);
            }
        }

        public static Point GetSchemaCenter()
        {
            // Takes the centre from all ribs, computed in screen coordinates by
            // RotateObjectsCommand.
            return RotateObjectsCommand.SchemaCenterInPhysicalCoordinates(IoC.Scene.Ribs().ToArray(), useScreenCoordinate:true);
        }

        public static void MoveStaticObjectIfNeeded(Point schemaCenterBefore)
        {
        }

        private static IEnumerable<INode> GetStaticObjects()
        {
            // Gathers visible and invisible nodes that are images, legends, tables, northward
            // markers or lists of conventions.
            return IoC.Scene.VisibleNodes().Concat(IoC.Scene.InvisibleNodes())
                .Cast<IVisualObject>()
                .OfType<INode>()
                .Where(o => ObjectCoordinatesTransformationService.CheckNodeIsImage(o) || ObjectCoordinatesTransformationService.CheckNodeIsLegend(o) || ObjectCoordinatesTransformationService.CheckNodeIsTable(o) || ObjectCoordinatesTransformationService.CheckNodeIsNorthward(o) || ObjectCoordinatesTransformationService.CheckNodeIsListOfConventions(o));
        }

        /// <summary>
        /// Each flag picks add or subtract for its axis. Example: location (50, 40), diff (10, 5),
        /// xIncrease true and yIncrease false give (60, 35).
        /// </summary>
        private static void MoveStaticObjects(Point schemaCenterDiff, bool xIncrease, bool yIncrease, IEnumerable<INode> staticObjects)
        {
            foreach (INode staticObject in staticObjects)
            {
                var oldPoint = staticObject.Location;
                var newPoint = new Point(xIncrease ? oldPoint.X + schemaCenterDiff.X : oldPoint.X - schemaCenterDiff.X,
                                         yIncrease ? oldPoint.Y + schemaCenterDiff.Y : oldPoint.Y - schemaCenterDiff.Y);
                staticObject.Location = newPoint;
                ((IVisualObject)staticObject).Render(false);
            }
        }

        /// <summary>
        /// возвращает реальные координаты выноски на экране без учета поворота, не затрагивая ее
        /// </summary>
        private static Point? GetRealScreenRefMarkPoint(INode node, Point? oldPoint, Point oldNodeScreenLocation)
        {
            // oldPoint must not be null, since .Value throws. The absolute delta times the sign
            // coefficient equals the node's signed move on each axis, and is zero when a
            // coordinate is unchanged. Example: a node moving from (10, 20) to (15, 12) shifts
            // mark (30, 40) to (35, 32), which RelativeLocation then turns into a node-relative
            // point.
            var oldRefMarkLocation = oldPoint!.Value;
            double oldNodeScreenX = oldNodeScreenLocation.X;
            double oldNodeScreenY = oldNodeScreenLocation.Y;

            double newNodeScreenX = node.Location.X;
            double newNodeScreenY = node.Location.Y;

            double deltaX = Math.Abs(newNodeScreenX - oldNodeScreenX);
            double deltaY = Math.Abs(newNodeScreenY - oldNodeScreenY);


            int xAxisHorizontalCoefficient = newNodeScreenX > oldNodeScreenX ? 1 : -1;
            int zAxisVerticalCoefficient = newNodeScreenY > oldNodeScreenY ? 1 : -1;

            var newX = oldRefMarkLocation.X + xAxisHorizontalCoefficient * deltaX;
            var newY = oldRefMarkLocation.Y + zAxisVerticalCoefficient * deltaY;

            var newScreenRefMarkPoint = new Point(newX, newY);

            return node.RelativeLocation(newScreenRefMarkPoint);
        }
    }
}
