/*
 * Rotates selected ribs and nodes by an angle in radians about a centre in the north-east physical
 * coordinates of IoC.Geolocation. ExecuteInternal first hides the layers and saves their state,
 * and it fixes the rotation centre on the first run. It then rotates the rib nodes and the
 * standalone nodes, lets SetProjectionCommand move static objects using the schema centre read
 * before the rotation, redraws through MoveObjectsCommand.RefreshSchema and restores the layers.
 * Finally it adds the angle to every object that has a rotation angle and schedules a view
 * restore.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Common;
using BRASAREX.SchemaEditor.Scene.Commands.Transformations.TransformationService;

namespace BRASAREX.SchemaEditor;

internal class RotateObjectsCommand : SceneCommandBase
{
	public override string DisplayName => IoC.LanguageIsEnglish ? "Rotating the schema" : "Вращение схемы";
	private readonly VisualGridManager _visualGridManager = VisualGridManager.GetInstance;
	/// <summary>
	/// The angle is in radians, as Math.Cos and Math.Sin take it, and its sign flips during undo.
	/// </summary>
	private double _complexRotationAngleOz;
	/// <summary>
	/// This stays null until the first execute and is kept afterwards, so undo and redo turn around
	/// the same point after the objects have moved.
	/// </summary>
	private Point? _rotationCenter;
	private readonly List<IVisualObject> _editedObjects = new();
	private readonly ObjectCoordinatesTransformationService _objectCoordinatesTransformationService = new();

	public RotateObjectsCommand(List<IVisualObject> editedObjects, double complexRotationAngleOz)
	{
		if (editedObjects == null) throw new ArgumentNullException(nameof(editedObjects));

		_editedObjects.Clear();
		_editedObjects.AddRange(editedObjects);

		_complexRotationAngleOz = complexRotationAngleOz;
	}

	/// <summary>
	/// Returns the centre of the bounding box of rib nodes and standalone nodes; for example, X
	/// values 10 and 30 with Y values 5 and 9 give (20, 7). Rib nodes convert at their own
	/// elevation and standalone nodes at 0. Other object types are skipped, and with no points at
	/// all the untouched extremes add up to (0, 0).
	/// </summary>
	public static Point SchemaCenterInPhysicalCoordinates(IEnumerable<IVisualObject> visualObjects,
		bool useScreenCoordinate = false)
	{
		var logic = IoC.Geolocation;
		double minX = double.MaxValue;
		double maxX = double.MinValue;
		double minY = double.MaxValue;
		double maxY = double.MinValue;
		foreach (var visualObject in visualObjects)
		{
			if (visualObject is IRib rib)
			{
				foreach (var node in rib.AllNodes.ToList())
				{
					// по каким-то причинам экранные координаты пересохраняются и начинают сильно отличаться
					var point = useScreenCoordinate
						? node.Location
						: logic.NorthEast(node.Location, node.Elevation);
					if (point.X > maxX) maxX = point.X;
					if (point.X < minX) minX = point.X;
					if (point.Y > maxY) maxY = point.Y;
					if (point.Y < minY) minY = point.Y;
				}

				continue;
			}

			if (visualObject is INode node1)
			{
				// по каким-то причинам экранные координаты пересохраняются и начинают сильно отличаться
				var point = useScreenCoordinate
					? node1.Location
					: logic.NorthEast(node1.Location, 0);
				if (point.X > maxX) maxX = point.X;
				if (point.X < minX) minX = point.X;
				if (point.Y > maxY) maxY = point.Y;
				if (point.Y < minY) minY = point.Y;
			}
		}

		return new Point((minX + maxX) / 2, (minY + maxY) / 2);
	}

	protected override bool ExecuteInternal()
	{
		if (Math.Abs(_complexRotationAngleOz) < double.Epsilon) return false;

		// This is taken before anything turns and is handed to MoveStaticObjectIfNeeded after the
		// rotation.
		var schemaCenter = SetProjectionCommand.GetSchemaCenter();

		var layerStates = SetProjectionCommand.HideLayersVisibilityAndSaveState();

		// Static objects are left out so they do not shift the centre, and ??= evaluates the
		// filter only on the first run.
		var center = _rotationCenter ??= SchemaCenterInPhysicalCoordinates(FilterByStaticObjects(_editedObjects));

		var ribs = new List<IRib>();
		var nodes = new List<INode>();
		// Ref marks are not collected here; only the ones attached to a rotated node turn, inside
		// RotateNodes.
		foreach (var editedObject in _editedObjects)
		{
			if (editedObject is IRib rib)
			{
				ribs.Add(rib);
				continue;
			}

			if (editedObject is INode node)
			{
				nodes.Add(node);
			}
		}

		RotateRibs(ribs, center);
		RotateNodes(nodes, center);
		
		SetProjectionCommand.MoveStaticObjectIfNeeded(schemaCenter);

		// RefreshSchema rebuilds the rib geometry again and redraws, and no ref marks are passed
		// to it.
		MoveObjectsCommand.RefreshSchema(ribs, nodes);

		SetProjectionCommand.RestoreLayersVisibility(layerStates);

		SetAnglesForObjects();
		RestoreSceneView();

		// The result is true when any rib or node was selected, even if every node was static and
		// skipped.
		return ribs.Any() || nodes.Any();
	}

	private void SetAnglesForObjects()
	{
		foreach (var objectWithRotationAngle in _visualGridManager.ObjectsWithRotationAngle)
		{
			// Every object that has a rotation angle accumulates this command's angle, converted to
			// degrees. After undo the negated angle takes it back to the original value.
			objectWithRotationAngle.RotationAngle += _complexRotationAngleOz.FromRadiansToDegrees();
		}
	}
	/// <summary>
	/// Because this method is async void, the caller resumes at the first await, so the view
	/// restore runs about 300 ms after execute has returned.
	/// </summary>
	private async void RestoreSceneView()
	{
		IoC.Scene.Refresh();
		await Task.Delay(300);
		new RestoreSceneViewCommand().Execute(null);
	}

	/// <summary>
	/// A lazy filter that yields every rib and every node that is not a table, image, legend,
	/// northward mark or list of conventions; all other types are dropped.
	/// </summary>
	private IEnumerable<IVisualObject> FilterByStaticObjects(IEnumerable<IVisualObject> editedObjects)
	{
		foreach (var editedObject in editedObjects)
		{
			switch (editedObject)
			{
				case INode node when !(ObjectCoordinatesTransformationService.CheckNodeIsTable(node) ||
				                       ObjectCoordinatesTransformationService.CheckNodeIsImage(node) ||
				                       ObjectCoordinatesTransformationService.CheckNodeIsLegend(node) ||
				                       ObjectCoordinatesTransformationService.CheckNodeIsNorthward(node) ||
				                       ObjectCoordinatesTransformationService.CheckNodeIsListOfConventions(node)):
					yield return editedObject;
					break;
				case IRib:
					yield return editedObject;
					break;
			}
		}
	}

	#region rotation

	private void RotateRibs(IList<IRib> ribs, Point center)
	{
		// End nodes are gathered by Id and turned once after the loop, so a node shared by two
		// ribs is not rotated twice. Inner nodes are turned per rib.
		var processedNodes = new Dictionary<Guid, IRibEndNode>();
		foreach (var rib in ribs)
		{
			foreach (var innerNode in rib.InnerNodes)
			{
				innerNode.Location = RotatePoint(innerNode.Location, innerNode.Elevation, center);
			}

			if (!processedNodes.ContainsKey(rib.FromNode.Id)) processedNodes.Add(rib.FromNode.Id, rib.FromNode);
			if (!processedNodes.ContainsKey(rib.ToNode.Id)) processedNodes.Add(rib.ToNode.Id, rib.ToNode);
		}

		var endNodes = processedNodes.Values.ToList();
		foreach (var node in endNodes)
		{
			node.Location = RotatePoint(node.Location, node.Elevation, center);
		}

		// The geometry follows the nodes only after every end node has turned.
		foreach (var rib in ribs)
		{
			rib.UpdateGeometry();
		}
	}
	
	private void RotateNodes(IEnumerable<INode> nodes, Point center)
	{
		foreach (var node in nodes)
		{
			if (
			    ObjectCoordinatesTransformationService.CheckNodeIsTable(node) ||
			    ObjectCoordinatesTransformationService.CheckNodeIsImage(node) ||
			    ObjectCoordinatesTransformationService.CheckNodeIsLegend(node) ||
			    ObjectCoordinatesTransformationService.CheckNodeIsListOfConventions(node) ||
			    ObjectCoordinatesTransformationService.CheckNodeIsNorthward(node))
				continue;
			
			// The elevation is read once, so the polygon points and the node location convert at
			// the same elevation, and it is written back after the location changes.
			var nodeElevation = node.Elevation;
			var isPolygon = ObjectCoordinatesTransformationService.CheckNodeIsPolygon(node);

			var savedPolygonPoints = new List<Point>();
			if (isPolygon)
			{
				var polygonPoints = ObjectCoordinatesTransformationService.GetPolygonPointsInAbsoluteCoordinates(node);
				savedPolygonPoints.AddRange(polygonPoints.Select(polygonPoint =>
					RotatePoint(polygonPoint, nodeElevation, center)));
			}

			node.Location = RotatePoint(node.Location, nodeElevation, center);
			node.Elevation = nodeElevation;
			if (isPolygon)
			{
				_objectCoordinatesTransformationService.SavePolygonPoints(node, savedPolygonPoints);
			}

			var refMarks = node.RefMarks;
			// The node's ref marks turn around the same centre, each at its own elevation.
			foreach (var refMark in refMarks)
			{
				var newRefMarkLocation = RotatePoint(refMark.Location, refMark.Elevation, center);
				refMark.Location = newRefMarkLocation;
			}

			node.RefreshTemplate();
		}
	}
	
	/// <summary>
	/// The screen point goes to physical coordinates, turns there, and goes back to screen at the
	/// same elevation.
	/// </summary>
	private Point RotatePoint(Point screenXY, double elevation, Point center)
	{
		var logic = IoC.Geolocation;
		var northEastXY = logic.NorthEast(screenXY, elevation);
		var point = new Point(RotatedXCoordinate(northEastXY.X, northEastXY.Y, center),
			RotatedYCoordinate(northEastXY.X, northEastXY.Y, center));
		return logic.ScreenXY(point, elevation);
	}

	/// <summary>
	/// A positive angle turns from +X toward +Y about center. Example: with centre (0, 0), point
	/// (1, 0) and an angle of π/2, X = 1·0 − 0·1 = 0 and Y = 1·1 + 0·0 = 1, giving (0, 1).
	/// </summary>
	private double RotatedXCoordinate(double oldX, double oldY, Point center) =>
		(oldX - center.X) * Math.Cos(_complexRotationAngleOz) - (oldY - center.Y) * Math.Sin(_complexRotationAngleOz) +
		center.X;

	private double RotatedYCoordinate(double oldX, double oldY, Point center) =>
		(oldX - center.X) * Math.Sin(_complexRotationAngleOz) + (oldY - center.Y) * Math.Cos(_complexRotationAngleOz) +
		center.Y;

	#endregion

	protected override void UndoInternal()
	{
		// Undo reruns the command with the angle negated about the centre taken on the first run,
		// then restores the angle, so a redo after undo turns in the original direction again.
		_complexRotationAngleOz = -_complexRotationAngleOz;
		ExecuteInternal();
		_complexRotationAngleOz = -_complexRotationAngleOz;
	}

	private static readonly IList<(INode Node, Point Position)> TransformNodesBuffer =
		new List<(INode Node, Point Position)>();
}
