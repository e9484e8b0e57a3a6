/*
 * Swaps a layer's order index with that of the layer directly below it, and on undo swaps the two
 * indices back; each time the layer list is rebuilt and both layers are reported changed.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
	/// <summary>
	/// Сместить слой вниз относительно другого.
	/// </summary>
	/// <remarks>
	/// Реализует одноименный сценарий.
	/// </remarks>
	internal class MoveLayerDownCommand : SceneCommandBase
	{
		public MoveLayerDownCommand(ILayer layer)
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
		/// Нижний слой сравнения.
		/// </summary>
		public ILayer ClosestDownLayer { get; private set; }

		/// <inheritdoc />
		public override string DisplayName => IoC.LanguageIsEnglish 
			? "Moving a layer down"
			: "Перемещение слоя вниз";

		/// <inheritdoc />
		protected override bool ExecuteInternal()
		{
			ClosestDownLayer = Layer.LayerBelow();
			// No layer below, or the lookup giving back the same layer, leaves nothing to swap, so
			// the command reports no change.
			if (ClosestDownLayer == null || ClosestDownLayer == Layer)
				return false;

			// Example: the layer at 5 and the layer below at 4 end at 4 and 5.
			int otherLayerIndex = ClosestDownLayer.OrderIndex;
			int layerIndex = Layer.OrderIndex;
			Layer.OrderIndex = otherLayerIndex;
			ClosestDownLayer.OrderIndex = layerIndex;
			IoC.Scene.RebuildLayerList();
			IoC.Scene.RaiseVisualObjectChanged(ClosestDownLayer);
			IoC.Scene.RaiseVisualObjectChanged(Layer);
			return true;
		}

		/// <inheritdoc />
		protected override void UndoInternal()
		{
			if (ClosestDownLayer == null || ClosestDownLayer == Layer)
				return;

			// Undo swaps the current values again, so it relies on neither index having changed
			// since execute.
			int layerIndex = Layer.OrderIndex;
			Layer.OrderIndex = ClosestDownLayer.OrderIndex;
			ClosestDownLayer.OrderIndex = layerIndex;
			IoC.Scene.RebuildLayerList();
			IoC.Scene.RaiseVisualObjectChanged(ClosestDownLayer);
			IoC.Scene.RaiseVisualObjectChanged(Layer);
		}
	}
}
