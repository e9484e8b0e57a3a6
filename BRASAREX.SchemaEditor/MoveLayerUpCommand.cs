/*
 * Swaps a layer's order index with that of the layer directly above it; undo repeats the swap, and
 * both directions rebuild the layer list and report both layers changed.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
	/// <summary>
	/// Сместить слой вверх относительно другого.
	/// </summary>
	/// <remarks>
	/// Реализует одноименный сценарий.
	/// </remarks>
	internal class MoveLayerUpCommand : SceneCommandBase
	{
		public MoveLayerUpCommand(ILayer layer)
		{
			if (layer == null)
				throw new ArgumentNullException(nameof(layer));

			Layer = layer;
		}

		/// <summary>
		/// Перемещаемый слой.
		/// </summary>
		public ILayer Layer { get; private set; }

		/// <summary>
		/// Верхний слой сравнения.
		/// </summary>
		public ILayer ClosestUpLayer { get; private set; }

		/// <inheritdoc />
		public override string DisplayName => IoC.LanguageIsEnglish 
			? "Moving a layer up"
			: "Перемещение слоя вверх";

		/// <inheritdoc />
		protected override bool ExecuteInternal()
		{
			ClosestUpLayer = Layer.LayerAbove();
			// A null result or the layer itself means it has no neighbour above; execute then
			// returns false and undo does nothing for the same reason.
			if (ClosestUpLayer == null || ClosestUpLayer == Layer)
				return false;

			// Both indices are read before either is written. Example: the layer at 2 with the
			// layer above at 3 ends at 3, and the other at 2.
			int otherLayerIndex = ClosestUpLayer.OrderIndex;
			int layerIndex = Layer.OrderIndex;
			Layer.OrderIndex = otherLayerIndex;
			ClosestUpLayer.OrderIndex = layerIndex;
			IoC.Scene.RebuildLayerList();
			IoC.Scene.RaiseVisualObjectChanged(ClosestUpLayer);
			IoC.Scene.RaiseVisualObjectChanged(Layer);
			return true;
		}

		/// <inheritdoc />
		protected override void UndoInternal()
		{
			if (ClosestUpLayer == null || ClosestUpLayer == Layer)
				return;

			// Undo swaps the current values back, so it assumes both layers kept the indices that
			// execute gave them.
			int layerIndex = Layer.OrderIndex;
			Layer.OrderIndex = ClosestUpLayer.OrderIndex;
			ClosestUpLayer.OrderIndex = layerIndex;
			IoC.Scene.RebuildLayerList();
			IoC.Scene.RaiseVisualObjectChanged(ClosestUpLayer);
			IoC.Scene.RaiseVisualObjectChanged(Layer);
		}
	}
}
