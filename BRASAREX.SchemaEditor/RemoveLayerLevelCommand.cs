/*
 * Removes one level from a layer after moving its top-level objects to a neighbouring level,
 * preferring the level above and falling back to the one below, and restores both the level and
 * the objects on undo. Removal is refused when the level has no layer or its layer has only one
 * level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
	/// <summary>
	/// Команда удаления уровня слоя.
	/// </summary>
	internal class RemoveLayerLevelCommand : SceneCommandBase
	{
		private readonly ILayerLevel _layerLevelToDelete;
		
		/// <summary>
		/// Holds one ChangeObjectLayerLevelCommand per relocated object so that undo reverses them
		/// as a group.
		/// </summary>
		private ContainerCommand _relocateCommand = new ContainerCommand();

		// Конструктор.
		public RemoveLayerLevelCommand(ILayerLevel layerLevelToDelete)
		{
			if (layerLevelToDelete == null)
				throw new ArgumentNullException(nameof(layerLevelToDelete));

			_layerLevelToDelete = layerLevelToDelete;
		}

		/// <inheritdoc />
		public override string DisplayName => IoC.LanguageIsEnglish 
			? "Deleting a layer level"
			: "Удаление уровня слоя";

		/// <inheritdoc />
		protected override bool ExecuteInternal()
		{
			ILayer layer = _layerLevelToDelete.Layer;
			if (layer == null)
				return false;

			if (layer.Levels.Count() == 1) // Хотя бы 1 уровень должен остаться.
				return false;

			RelocateLayerLevelObjects();
			layer.RemoveLevel(_layerLevelToDelete);
			return true;
		}

		/// <summary>
		///  Перемещаем объекты в валидный уровень.
		/// </summary>
		private void RelocateLayerLevelObjects()
		{
			ILayerLevel layerLevelToProcess = _layerLevelToDelete.LevelAbove();
			if (layerLevelToProcess == null || layerLevelToProcess == _layerLevelToDelete)
				layerLevelToProcess = _layerLevelToDelete.LevelBelow();
			// If neither neighbour exists, the objects stay on the level and the level is still
			// removed.
			if (layerLevelToProcess == null)
				return;

			List<ITopLayerLevelObject> objectsToRelocate =
				_layerLevelToDelete.AllObjects.Where(o => o is ITopLayerLevelObject).Cast<ITopLayerLevelObject>().
					ToList();

			for (int i = 0; i < objectsToRelocate.Count; i++)
			{
				ITopLayerLevelObject objectToRelocate = objectsToRelocate[i];
				_relocateCommand.Add(new ChangeObjectLayerLevelCommand(objectToRelocate, layerLevelToProcess));
			}

			_relocateCommand.Execute();
		}

		/// <inheritdoc />
		protected override void UndoInternal()
		{
			if (_layerLevelToDelete.Layer == null)
				return;
			// The level is put back into its layer before the relocations are undone, so the moved
			// objects have their original level to return to.
			_layerLevelToDelete.Layer.EnsureLevel(_layerLevelToDelete);
			_relocateCommand.Undo();
		}
	}
}
