using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
	/// <summary>
	/// Команда удаления слоя.
	/// </summary>
	internal class RemoveLayerCommand : SceneCommandBase
	{
		/// <summary>
		/// Удаляемый слой.
		/// </summary>
		private readonly ILayer _layerToDelete;

		/// <summary>
		/// Флаг того, что слой был удален.
		/// </summary>
		private bool _layerWasDeleted;

		/// <summary>
		/// Команда, изменяющая слои объектов внутри слоя, который необходимо удалить.
		/// </summary>
		private ContainerCommand _relocateObjectsCommand = new ContainerCommand();

		/// <summary>
		/// Команда, удаляющая объекты внутри слоя, который необходимо удалить.
		/// </summary>
		private ContainerCommand _deleteObjectsCommand = new ContainerCommand();

		// Конструктор.
		public RemoveLayerCommand(ILayer layerToDelete)
		{
			if (layerToDelete == null)
				throw new ArgumentNullException(nameof(layerToDelete));

			_layerToDelete = layerToDelete;
		}

		/// <inheritdoc />
		public override string DisplayName => IoC.LanguageIsEnglish 
			? "Deleting a layer"
			: "Удаление слоя";

		/// <inheritdoc />
		protected override bool ExecuteInternal()
		{
			if (IoC.Scene.Layers.All(l => l != _layerToDelete))
				return false;
			
			// The scene must always keep at least one layer.
			if (IoC.Scene.Layers.Count() == 1) // Хотя бы 1 слой должен остаться.
				return false;

			// Order matters: rib end nodes are relocated first, and whatever is still in the layer
			// is then deleted.
			RelocateObjectsFromLayerToDelete();
			RemoveObjectsFromLayerToDelete();

			IoC.Scene.RemoveLayer(_layerToDelete);
			_layerWasDeleted = true;
			return true;
		}

		/// <summary>
		///  Перемещаем объекты в следующий валидный уровень.
		/// </summary>
		private void RelocateObjectsFromLayerToDelete()
		{
			// Objects go to the layer above, or to the layer below if there is none; if neither
			// exists, nothing is relocated.
			ILayer layerToProcess = _layerToDelete.LayerAbove();
			if (layerToProcess == null || layerToProcess == _layerToDelete)
				layerToProcess = _layerToDelete.LayerBelow();
			if (layerToProcess == null)
				return;

			// Relocated nodes always go to the first level of the receiving layer.
			ILayerLevel targetLayerLevel = layerToProcess.Levels.FirstOrDefault();
			if (targetLayerLevel == null)
				return;

			List<IRibEndNode> objectsToRelocate = _layerToDelete.RibEndNodes().ToList();

			// Сначала можно перемещать только узлы, так как перемещение объекта тянет за собой все связанные топологические объекты.
			for (int i = 0; i < objectsToRelocate.Count; i++)
			{
				IRibEndNode targetNode = objectsToRelocate[i];
				_relocateObjectsCommand.Add(new ChangeObjectLayerLevelCommand(targetNode, targetLayerLevel));
			}

			_relocateObjectsCommand.Execute();
		}

		/// <summary>
		/// Удаляем объекты внутри слоя на удаление.
		/// </summary>
		private void RemoveObjectsFromLayerToDelete()
		{
			List<ITopLayerLevelObject> objectsToDelete =
				_layerToDelete.AllObjects().Where(o => o is ITopLayerLevelObject).Cast<ITopLayerLevelObject>().ToList();

			for (int i = 0; i < objectsToDelete.Count; i++)
			{
				ITopLayerLevelObject objectToDelete = objectsToDelete[i];
				_deleteObjectsCommand.Add(new DeleteCommand(objectToDelete));
			}

			_deleteObjectsCommand.Execute();
		}

		/// <inheritdoc />
		protected override void UndoInternal()
		{
			if (!_layerWasDeleted)
				return;
			// Undo runs in reverse: the layer is returned first, then the deleted objects, and
			// then the relocated nodes are moved back into it.
			IoC.Scene.AddLayer(_layerToDelete);
			_deleteObjectsCommand.Undo();
			_relocateObjectsCommand.Undo();
		}
	}
}
