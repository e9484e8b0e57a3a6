using System;
using System.Collections.ObjectModel;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
	/// <summary>
	/// Модель представления одного слоя и его уровней.
	/// </summary>
	class LayerVM : ViewModelBase
	{
		readonly ObservableCollection<LayerLevelVM> _levels = new ObservableCollection<LayerLevelVM>();

		public LayerVM(ILayer layer)
		{
			Layer = layer ?? throw new ArgumentNullException(nameof(layer));
			foreach (var level in layer.Levels)
				_levels.Add(new LayerLevelVM(level, this));
		}

		/// <summary>
		/// Получает слой.
		/// </summary>
		public ILayer Layer { get; }

		/// <summary>
		/// Удаление уровня из слоя (отменяемой командой).
		/// </summary>
		public void RemoveLayerLevel(LayerLevelVM levelVM)
		{
			var command = new RemoveLayerLevelCommand(levelVM.LayerLevel);
			if (!command.Execute().IsExecuted)
				return;
			command.Register();
			_levels.Remove(levelVM);
			foreach (var vm in _levels)
				vm.Refresh();
		}
	}
}
