/*
 * Shifts selected ribs, nodes and node ref marks by a fixed offset in the north-east physical
 * coordinates of IoC.Geolocation, then redraws them. ExecuteInternal sorts the selection by type,
 * moves each group and calls RefreshSchema, which is public and static so the rotation command
 * reuses it. Each point goes from screen to physical coordinates, gets the offset added, and goes
 * back to screen at its own elevation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BRASAREX.WelmeRen.Common;
using BRASAREX.SchemaEditor.Scene.Commands.Transformations.TransformationService;

#pragma warning disable 618

namespace BRASAREX.SchemaEditor;

internal class MoveObjectsCommand : SceneCommandBase
{
	public override string DisplayName => IoC.LanguageIsEnglish ? "Moving the schema" : "Перемещение схемы";
	/// <summary>
	/// Offsets are in physical north-east units, not screen pixels, and undo flips their sign while
	/// it runs.
	/// </summary>
	private double _deltaX;
	private double _deltaY;
	/// <summary>
	/// A private copy of the selection, so later changes to the caller's list do not affect execute
	/// or undo.
	/// </summary>
	private readonly List<IVisualObject> _editedObjects = new();
	private readonly ObjectCoordinatesTransformationService _objectCoordinatesTransformationService = new();

	public MoveObjectsCommand(List<IVisualObject> editedObjects, double deltaX, double deltaY)
	{
		if (editedObjects == null) throw new ArgumentNullException(nameof(editedObjects));

		_editedObjects.Clear();
		_editedObjects.AddRange(editedObjects);

		_deltaX = deltaX;
		_deltaY = deltaY;
	}

	protected override bool ExecuteInternal()
	{
		// When both offsets are zero there is nothing to move, so false is reported without
		// touching the scene.
		if (Math.Abs(_deltaX) < double.Epsilon && Math.Abs(_deltaY) < double.Epsilon) return false;

		var targetRibs = new List<IRib>();
		var targetNodes = new List<INode>();
		var targetRefMarks = new List<INodeRefMark>();
		for (var i = 0; i < _editedObjects.Count; i++)
		{
			var editedObject = _editedObjects[i];
			// The type checks run in the order rib, node, ref mark, and an object that matches
			// none of them is ignored.
			if (editedObject is IRib rib)
			{
				targetRibs.Add(rib);
				continue;
			}

			if (editedObject is INode node)
			{
				targetNodes.Add(node);
				continue;
			}

			if (editedObject is INodeRefMark refMark)
			{
				targetRefMarks.Add(refMark);
			}
		}

		MoveRibs(targetRibs, _deltaX, _deltaY);
		MoveNodes(targetNodes);
		MoveRefMarks(targetRefMarks);

		RefreshSchema(targetRibs, targetNodes, targetRefMarks);
		// The result is true only when ribs or nodes were moved, so a selection of ref marks alone
		// reports false.
		return targetRibs.Any() || targetNodes.Any();
	}

	private void MoveRibs(IList<IRib> targetRibs, double deltaX, double deltaY)
	{
		// End nodes shared by several ribs are tracked by Id, so each one is shifted only once;
		// shifting it twice would double the offset. Inner nodes are shifted per rib without this
		// check.
		var processedNodes = new Dictionary<Guid, IRibEndNode>();
		for (var i = 0; i < targetRibs.Count; i++)
		{
			var targetRib = targetRibs[i];
			if (!processedNodes.ContainsKey(targetRib.FromNode.Id))
			{
				targetRib.FromNode.Location = NewScreenLocation(targetRib.FromNode.Location,targetRib.FromNode.Elevation);
				processedNodes.Add(targetRib.FromNode.Id, targetRib.FromNode);
			}

			if (!processedNodes.ContainsKey(targetRib.ToNode.Id))
			{
				targetRib.ToNode.Location = NewScreenLocation(targetRib.ToNode.Location,targetRib.ToNode.Elevation);
				processedNodes.Add(targetRib.ToNode.Id, targetRib.ToNode);
			}

			var innerNodes = targetRib.InnerNodes;
			for (var j = 0; j < innerNodes.Count; j++)
			{
				var innerNode = innerNodes[j];
				innerNode.Location = NewScreenLocation(innerNode.Location,innerNode.Elevation);
			}
		}
	}

	private void MoveNodes(IList<INode> targetNodes)
	{
		foreach (var targetNode in targetNodes)
		{
			// Tables, images, legends, northward marks and lists of conventions keep their place.
			if (ObjectCoordinatesTransformationService.CheckNodeIsTable(targetNode) ||
			    ObjectCoordinatesTransformationService.CheckNodeIsImage(targetNode) ||
			    ObjectCoordinatesTransformationService.CheckNodeIsLegend(targetNode) ||
			    ObjectCoordinatesTransformationService.CheckNodeIsNorthward(targetNode) ||
			    ObjectCoordinatesTransformationService.CheckNodeIsListOfConventions(targetNode))
				continue;

			var isPolygon = false;
			var savedPolygonPoints = new List<Point>();
			// The polygon points are read in absolute coordinates while the node still has its old
			// location. They are shifted at elevation 0 and saved only after the node itself has
			// moved.
			if (ObjectCoordinatesTransformationService.CheckNodeIsPolygon(targetNode))
			{
				isPolygon = true;
				var polygonPoints =
					ObjectCoordinatesTransformationService.GetPolygonPointsInAbsoluteCoordinates(targetNode);
				foreach (var polygonPoint in polygonPoints)
				{
					var newPolygonPoint = NewScreenLocation(polygonPoint, 0);
					savedPolygonPoints.Add(newPolygonPoint);
				}
			}

			targetNode.Location = NewScreenLocation(targetNode.Location, targetNode.Elevation);

			if (isPolygon)
			{
				_objectCoordinatesTransformationService.SavePolygonPoints(targetNode, savedPolygonPoints);
			}
		}
	}

	private void MoveRefMarks(IList<INodeRefMark> targetRefMarks)
	{
		foreach (var targetRefMark in targetRefMarks)
		{
			targetRefMark.Location = NewScreenLocation(targetRefMark.Location, targetRefMark.Elevation);
		}
	}

	private Point NewScreenLocation(Point oldScreenLocation, double elevation)
	{
		// Example: if NorthEast gives (100, 50) and the offsets are 5 and -2, the point becomes
		// (105, 48) before ScreenXY converts it back at the same elevation.
		var northEast = IoC.Geolocation.NorthEast(oldScreenLocation, elevation);
		var pointNew = new Point(northEast.X + _deltaX, northEast.Y + _deltaY);
		return IoC.Geolocation.ScreenXY(pointNew, elevation);
	}

	public static void RefreshSchema(IList<IRib> targetRibs, IList<INode> targetNodes,
		IList<INodeRefMark> targetRefMarks = null)
	{
		for (var i = 0; i < targetRibs.Count; i++)
		{
			var rib = targetRibs[i];
			// The geometry is rebuilt from the nodes that have already moved, and both end nodes
			// are redrawn because they may not be in targetNodes.
			rib.UpdateGeometry();
			rib.Render(true);
			rib.FromNode.Render(true);
			rib.ToNode.Render(true);
		}

		for (var i = 0; i < targetNodes.Count; i++)
		{
			targetNodes[i].Render(true);
		}

		if (targetRefMarks != null)
		{
			for (var i = 0; i < targetRefMarks.Count; i++)
			{
				targetRefMarks[i].Render(true);
			}
		}
	}

	protected override void UndoInternal()
	{
		// The offsets are negated for the replay and restored afterwards, so a redo after undo
		// moves in the original direction again.
		_deltaX = -_deltaX;
		_deltaY = -_deltaY;
		ExecuteInternal();
		_deltaX = -_deltaX;
		_deltaY = -_deltaY;
	}
}
