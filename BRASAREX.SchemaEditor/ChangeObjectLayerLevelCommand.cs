/*
 * Moves one topology object to a target layer level and undoes that move. A rib carries its end
 * nodes along, a reference mark moves its node, and a node moves all of its reference marks.
 * Execute records the starting level and moves the object through MoveObjectToLayerLevel. If that
 * starting level is left empty while its layer still has other levels, a nested
 * RemoveLayerLevelCommand removes it. Undo first restores that level, then moves the object back
 * without dragging rib nodes, and then puts each rib end node back on the level recorded during
 * execute.
 */
using System;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
	/// <summary>
	/// Перемещение объекта на другой слой.
	/// </summary>
	/// <remarks>
	/// Реализует одноименный сценарий.
	/// </remarks>
	public class ChangeObjectLayerLevelCommand : SceneCommandBase
	{
		/// <summary>
		/// Перемещаемый объект топологии.
		/// </summary>
		public ITopLayerLevelObject VisualObject { get; private set; }

		/// <summary>
		/// Целевой уровень слоя.
		/// </summary>
		public ILayerLevel TargetLayerLevel { get; private set; }

		/// <summary>
		/// Исходный уровень слоя.
		/// </summary>
		public ILayerLevel InitialLayerLevel { get; private set; }

		public ChangeObjectLayerLevelCommand(ITopLayerLevelObject visualObject, ILayerLevel targetLayerLevel)
		{
			if (visualObject == null)
				throw new ArgumentNullException(nameof(visualObject));
			if (targetLayerLevel == null)
				throw new ArgumentNullException(nameof(targetLayerLevel));

			VisualObject = visualObject;
			TargetLayerLevel = targetLayerLevel;
		}

		private void MoveAndRenderObject(ITopLayerLevelObject visualObject, ILayerLevel targetLayerLevel)
		{
			visualObject.LayerLevel.RemoveVisualObject(visualObject);
			targetLayerLevel.AddVisualObject(visualObject);
			visualObject.Render(false);
		}

		/// <summary>
		/// moveRibEndNodes is false on undo, where the rib end nodes are instead returned to the
		/// levels saved here during execute.
		/// </summary>
		private void MoveObjectToLayerLevel(ILayerLevel targetLayerLevel, bool moveRibEndNodes = true)
		{
			ILayerLevel objectLayerLevel = VisualObject.LayerLevel;
			if (objectLayerLevel == null)
				return;
			if (objectLayerLevel == targetLayerLevel)
				return;

			if (VisualObject is IRib rib && moveRibEndNodes)
			{
				_initialRibFromNodeLayerLevel = rib.FromNode.LayerLevel;
				_initialRibToNodeLayerLevel = rib.ToNode.LayerLevel;
				
				// Moving a rib upward lifts any end node lying below the target up to the target
				// level; nodes already at or above it stay where they are.
				if (targetLayerLevel.IsAbove(objectLayerLevel))
				{
					if (targetLayerLevel.IsAbove(rib.FromNode.LayerLevel))
					{
						rib.FromNode.LayerLevel.RemoveVisualObject(rib.FromNode);
						targetLayerLevel.AddVisualObject(rib.FromNode);
					}

					if (targetLayerLevel.IsAbove(rib.ToNode.LayerLevel))
					{
						rib.ToNode.LayerLevel.RemoveVisualObject(rib.ToNode);
						targetLayerLevel.AddVisualObject(rib.ToNode);
					}
				}
				else
				{
					// Moving downward, each end node goes to the target or to the highest level
					// held by another rib attached to that node, whichever is higher. Example:
					// target L1 while another rib on the from-node sits at L3 above it, so the
					// from-node goes to L3, not L1.
					ILayerLevel targetLevelFromNode = targetLayerLevel;
					foreach (IRib adjacentRib in rib.FromNode.AdjacentRibs)
					{
						if (adjacentRib == rib)
							continue;
						if (adjacentRib.LayerLevel?.IsAbove(targetLevelFromNode) ?? false)
							targetLevelFromNode = adjacentRib.LayerLevel;
					}

					rib.FromNode.LayerLevel.RemoveVisualObject(rib.FromNode);
					targetLevelFromNode.AddVisualObject(rib.FromNode);
					ILayerLevel targetLevelToNode = targetLayerLevel;

					foreach (IRib adjacentRib in rib.ToNode.AdjacentRibs)
					{
						if (adjacentRib == rib)
							continue;
						if (adjacentRib.LayerLevel?.IsAbove(targetLevelToNode) ?? false)
							targetLevelToNode = adjacentRib.LayerLevel;
					}

					rib.ToNode.LayerLevel?.RemoveVisualObject(rib.ToNode);
					targetLevelToNode.AddVisualObject(rib.ToNode);
				}

				rib.FromNode.Render(false);
				rib.ToNode.Render(false);
			}

			if (VisualObject is INode || VisualObject is INodeRefMark)
			{
				// A reference mark is handled through its node, so moving a mark moves the node
				// and every mark of that node.
				INode node = VisualObject is INodeRefMark nodeRefMark ? nodeRefMark.Node : (INode) VisualObject;
				var selectedObjects = IoC.Scene.SelectedObjects.ToList();
				MoveAndRenderObject(node, targetLayerLevel);

				// Selection is cleared while the marks move, and the snapshot taken before the
				// move is selected again afterwards.
				if (node.IsRefMarksExists())
				{
					IoC.Scene.ClearSelection();

					foreach (INodeRefMark refMark in node.RefMarks)
					{
						MoveAndRenderObject(refMark, targetLayerLevel);
					}

					IoC.Scene.AddSelectedObject(selectedObjects.ToArray());
				}

				// Change notifications are raised only for the node and marks that are currently
				// selected.
				if (IoC.Scene.SelectedObjects.Contains(node))
					IoC.Scene.RaiseVisualObjectChanged(node);

				foreach (INodeRefMark refMark in node.RefMarks)
				{
					if (IoC.Scene.SelectedObjects.Contains(refMark))
						IoC.Scene.RaiseVisualObjectChanged(refMark);
				}
			}
			else
			{
				MoveAndRenderObject(VisualObject, targetLayerLevel);
				IoC.Scene.RaiseVisualObjectChanged(VisualObject);
			}
		}

		/// <inheritdoc />
		public override string DisplayName => IoC.LanguageIsEnglish 
			? "Moving an object between layer levels"
			: "Перемещение объекта на другой уровень";

		/// <inheritdoc />
		protected override bool ExecuteInternal()
		{
			// A repeated execute from the same level does nothing; the first execute and one after
			// undo always proceed because InitialLayerLevel is then null.
			if (InitialLayerLevel == VisualObject.LayerLevel)
				return false;

			InitialLayerLevel = VisualObject.LayerLevel;
			MoveObjectToLayerLevel(TargetLayerLevel);

			if (!InitialLayerLevel.AllObjects.Any() && InitialLayerLevel.Layer.Levels.Count() > 1) // Исходный уровень слоя оказался пуст — удаляем его.
			{
				_removeLayerLevelCommand = new RemoveLayerLevelCommand(InitialLayerLevel);
				_removeLayerLevelCommand.Execute();
			}
			return true;
		}

		private ILayerLevel _initialRibFromNodeLayerLevel = null;
		private ILayerLevel _initialRibToNodeLayerLevel = null;
		private RemoveLayerLevelCommand _removeLayerLevelCommand;
		/// <inheritdoc />
		protected override void UndoInternal()
		{
			// The level removal is undone first so that InitialLayerLevel is back in its layer
			// before the object moves into it.
			_removeLayerLevelCommand?.Undo();
			MoveObjectToLayerLevel(InitialLayerLevel, false);

			if (VisualObject is IRib rib)
			{
				if (_initialRibFromNodeLayerLevel != null)
				{
					rib.FromNode.LayerLevel.RemoveVisualObject(rib.FromNode);
					_initialRibFromNodeLayerLevel.AddVisualObject(rib.FromNode);
					rib.FromNode.Render(false);
				}

				if (_initialRibToNodeLayerLevel != null)
				{
					rib.ToNode.LayerLevel.RemoveVisualObject(rib.ToNode);
					_initialRibToNodeLayerLevel.AddVisualObject(rib.ToNode);
					rib.ToNode.Render(false);
				}
			}

			// Clearing InitialLayerLevel lets a later execute pass the guard at the top of
			// ExecuteInternal, and dropping the nested command makes a redo build a fresh one.
			InitialLayerLevel = null;
			_removeLayerLevelCommand = null;
		}
	}
}
