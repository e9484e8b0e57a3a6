/*
 * Sets a layer's order index to a given value and puts the old value back on undo, rebuilding the
 * scene's layer list and reporting the moved layer as changed after each change.
 */
using System;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
	/// <summary>
	/// Изменение порядкового индекса слоя.
	/// </summary>
	/// <remarks>
	/// Реализует одноименный сценарий.
	/// </remarks>
	internal class ChangeLayerOrderIndexCommand : SceneCommandBase
	{
		/// <summary>
		/// Перемещаемый слой.
		/// </summary>
		public ILayer Layer { get; private set; }

		public int OldOrderIndex { get; private set; }

		public int NewOrderIndexIndex { get; private set; }

		/// <inheritdoc />
		public override string DisplayName => IoC.LanguageIsEnglish ? "Reordering layers" : "Перемещение слоя";

		public ChangeLayerOrderIndexCommand(ILayer layer, int newOrderIndex)
		{
			if (layer == null)
				throw new ArgumentNullException(nameof(layer));

			Layer = layer;
			NewOrderIndexIndex = newOrderIndex;
		}

		/// <inheritdoc />
		protected override bool ExecuteInternal()
		{
			// The old index is read when the command executes, not when it is built, so undo
			// returns the layer to wherever it was just before this run.
			OldOrderIndex = Layer.OrderIndex;

			if (OldOrderIndex == NewOrderIndexIndex)
				return false;

			// With one layer or none there is nothing to reorder, so the command reports no
			// change.
			if (IoC.Scene.Layers.Count() <= 1)
				return false;

			Layer.OrderIndex = NewOrderIndexIndex;
			// The list is rebuilt after the index is written so that its order follows the new
			// value.
			IoC.Scene.RebuildLayerList();
			IoC.Scene.RaiseVisualObjectChanged(Layer);
			return true;
		}

		/// <inheritdoc />
		protected override void UndoInternal()
		{
			if (OldOrderIndex == NewOrderIndexIndex)
				return;
			Layer.OrderIndex = OldOrderIndex;
			IoC.Scene.RebuildLayerList();
			IoC.Scene.RaiseVisualObjectChanged(Layer);
		}
	}
}
