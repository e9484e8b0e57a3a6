using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
	/// <summary>
	/// Модель представления одного слоя панели слоёв: его показ, уровни и команды над ним.
	/// </summary>
	class LayerVM : ViewModelBase
	{
		readonly ObservableCollection<LayerLevelVM> _levels = new ObservableCollection<LayerLevelVM>();

		public LayerVM(ILayer layer)
		{
			Layer = layer ?? throw new ArgumentNullException(nameof(layer));
			foreach (var level in layer.Levels)
				_levels.Add(new LayerLevelVM(level, this));

			SelectCommand = new RelayCommand(args => LayerPanelVM.Default.SelectLayer(this));
			PropertiesCommand = new RelayCommand(args =>
			{
				if (new LayerPropertiesForm(Layer) { Owner = IoC.Shell.OwnerForDialogs }.ShowDialog() == true)
					RaisePropertyChanged(nameof(DisplayName));
			});
			MoveUpCommand = new RelayCommand(args => Run(new MoveLayerUpCommand(Layer)));
			MoveDownCommand = new RelayCommand(args => Run(new MoveLayerDownCommand(Layer)));
			RemoveCommand = new RelayCommand(args => Run(new RemoveLayerCommand(Layer)));
			AddLevelCommand = new RelayCommand(args => Run(new AddLayerLevelCommand(Layer)));
		}

		/// <summary>
		/// Получает слой.
		/// </summary>
		public ILayer Layer { get; }

		public string DisplayName => Layer.DisplayName;

		public bool IsCurrent => IoC.Scene.CurrentLayer == Layer;

		public bool IsVisibleOnSchema
		{
			get => Layer.IsVisibleOnSchema;
			set
			{
				Layer.IsVisibleOnSchema = value;
				IoC.Scene.Refresh();
				RaisePropertyChanged(nameof(IsVisibleOnSchema));
			}
		}

		public ReadOnlyObservableCollection<LayerLevelVM> Levels => new ReadOnlyObservableCollection<LayerLevelVM>(_levels);

		public ICommand SelectCommand { get; }

		public ICommand PropertiesCommand { get; }

		public ICommand MoveUpCommand { get; }

		public ICommand MoveDownCommand { get; }

		public ICommand RemoveCommand { get; }

		public ICommand AddLevelCommand { get; }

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

		/// <summary>
		/// Выполняет и регистрирует команду над слоем, затем перестраивает панель.
		/// </summary>
		void Run(ISceneCommand command)
		{
			if (!command.Execute().IsExecuted)
				return;
			command.Register();
			IoC.Scene.Refresh();
			LayerPanelVM.Default.Refresh();
		}
	}
}
