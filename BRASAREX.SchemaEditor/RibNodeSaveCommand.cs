/*
 * Undoable scene command that moves rib nodes to new north/east coordinates and elevation and then
 * refreshes the ribs attached to them. Execute records each node's old screen location and
 * elevation in the same order as the node list, and Undo restores them by index. A null X, Y or
 * Elevation means that part is left as it is.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
	internal class RibNodeSaveCommand : SceneCommandBase
	{
		private readonly List<IRibNode> _nodes = new List<IRibNode>();
		/// <summary>
		/// Entry i holds the screen X, screen Y and elevation of node i before the last Execute, so
		/// the list must stay in step with _nodes.
		/// </summary>
		private List<Tuple<double, double, double>> _savedXYZ = new List<Tuple<double, double, double>>();

		public RibNodeSaveCommand(params IRibNode[] nodes)
		{
			// A call with no arguments yields an empty array, not null, and the command then
			// changes nothing.
			if (nodes == null) throw new ArgumentNullException(nameof(nodes));
			_nodes.AddRange(nodes);
		}

		public override string DisplayName => IoC.LanguageIsEnglish ? "Editing end nodes properties" : 
			"Редактирование свойств конечных вершин";

		public double? X { get; set; }
		public double? Y { get; set; }
		public double? Elevation { get; set; }

		protected override bool ExecuteInternal()
		{
			// Cleared so that running Execute again after Undo records fresh values instead of
			// appending to the old ones.
			_savedXYZ.Clear();

			IGeolocationService gs = IoC.Geolocation;

			for (int i = 0; i < _nodes.Count; i++)
			{
				IRibNode node = _nodes[i];

				_savedXYZ.Add(Tuple.Create(node.Location.X, node.Location.Y, node.Elevation));

				// Both coordinates are needed to place a point; with only one of them set the node
				// takes the branch below, as if neither was set.
				if (X != null && Y != null)
				{
					node.Location = gs.ScreenXY(new Point(X.Value, Y.Value), Elevation != null ? Elevation.GetValueOrDefault() : node.Elevation);
				}
				else
				{
					// Converting to north/east with the old elevation and back with the new one
					// keeps the node's geographic position when only the elevation changes, so its
					// screen location can still move.
					Point oldNE = gs.NorthEast(node.Location, node.Elevation);
					node.Location = gs.ScreenXY(oldNE, Elevation != null ? Elevation.GetValueOrDefault() : node.Elevation);
				}

				if (Elevation != null)
				{
					node.Elevation = Elevation.Value;
				}

				UpdateRibs(node);
			}
			return true;
		}

		private void UpdateRibs(IRibNode node)
		{
			// End nodes refresh every adjacent rib, inner nodes refresh only their own rib, and
			// other node types refresh nothing.
			if (node is IRibEndNode)
			{
				foreach (IRib rib in (node as IRibEndNode).AdjacentRibs)
				{
					rib.RefreshAll();
				}
			}
			else if (node is IRibInnerNode)
			{
				(node as IRibInnerNode).Rib.RefreshAll();
			}
		}

		protected override void UndoInternal()
		{
			for (int i = 0; i < _nodes.Count; i++)
			{
				IRibNode node = _nodes[i];
				var xyz = _savedXYZ[i];
				node.Location = new Point(xyz.Item1, xyz.Item2);
				node.Elevation = xyz.Item3;

				// Undo redraws the node and raises a change notice after restoring its location
				// and elevation.
				node.Render(false);
				UpdateRibs(node);
				IoC.Scene.RaiseVisualObjectChanged(node);
			}
		}
	}
}
