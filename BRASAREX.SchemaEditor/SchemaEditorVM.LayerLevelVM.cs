using System;
using System.Windows;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
	/// <summary>
	/// Модель представления одного уровня слоя.
	/// </summary>
	class LayerLevelVM: ViewModelBase
	{
		#region Construction and destruction

		/// <summary>
		/// Both arguments are required; the level supplies the data and the layer view model
		/// performs removal.
		/// </summary>
		public LayerLevelVM(ILayerLevel layerLevel, LayerVM layerVM)
		{
			if (layerLevel == null)
			{
				throw new ArgumentNullException("layerLevel");
			}
			if (layerVM == null)
			{
				throw new ArgumentNullException("layerVM");
			}
			_layerLevel = layerLevel;
			_layerVM = layerVM;

			// The remove command is created once and the same instance is always returned to
			// bindings.
			_removeLayerLevelCommand = new RelayCommand(RemoveLayerLevel);
		}

		#endregion


		#region Properties

		/// <summary>
		/// Получает уровень слоя.
		/// </summary>
		public ILayerLevel LayerLevel
		{
			get
			{
				return _layerLevel;
			}
		}


		/// <summary>
		/// Получает описание уровня.
		/// </summary>
		public string Description
		{
			get
			{
				return _layerLevel.Description;
			}
		}

		#endregion


		#region Commands

		/// <summary>
		/// Обновление свойств модели при изменении коллекции уровней.
		/// </summary>
		public void Refresh()
		{
			RaisePropertyChanged("Description");
		}


		/// <summary>
		/// Команда "Удалить уровень слоя".
		/// </summary>
		public ICommand RemoveLayerLevelCommand
		{
			get
			{
				return _removeLayerLevelCommand;
			}
		}


		/// <summary>
		/// Удаление уровня из слоя.
		/// </summary>
		private void RemoveLayerLevel(object arg)
		{
			// Removal is delegated to the owning layer view model, which holds the level
			// collection.
			_layerVM.RemoveLayerLevel(this);
		}

		#endregion



		readonly ILayerLevel _layerLevel;

		readonly LayerVM _layerVM;
		readonly RelayCommand _removeLayerLevelCommand;
	}
}
