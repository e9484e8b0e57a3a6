/*
 * Wraps a VentMode for editing: its name, colour and recirculation settings are written straight
 * through to the model and then announced to the bindings. The constructor builds the list of
 * component toggles from the current air method. That list excludes seals and the types the method
 * suppresses, and it is sorted by name. A tri-state property summarises whether all, none or some
 * of the components are enabled. Deletion is delegated to the parent editor view model.
 */
namespace BRASAREX.AirRequirements
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;
	using System.Windows.Input;
	using System.Windows.Media;
	using BRASAREX.WelmeRen.Common;

	internal class VentModeVM : ViewModelBase
	{
		//Команда "Удалить"
		private RelayCommand _deleteCommand;
		public ICommand DeleteCommand
		{
			get
			{
				// The command is created lazily on first access and reused after that.
				return _deleteCommand ?? (_deleteCommand = new RelayCommand(
							args => Delete()));
			}
		}

		private readonly List<DisabledComponentTypeVM> _components = new List<DisabledComponentTypeVM>();

		public VentModeVM(VentMode ventMode, VentModeEditorVM parentVM)
		{
			VentMode = ventMode ?? throw new ArgumentNullException("ventMode");
			ParentVM = parentVM ?? throw new ArgumentNullException("parentVM");
			PopulateComponents();
		}

		public VentModeEditorVM ParentVM { get; private set; }

		/// <summary>
		/// Режим вентиляции
		/// </summary>
		public VentMode VentMode { get; private set; }

		public string DisplayName
		{
			get { return VentMode.Name; }
			set
			{
				// A null name is ignored, so the model keeps its previous name.
				if (value == null)
					return;
				VentMode.Name = value;
				RaisePropertyChanged("DisplayName");
			}
		}

		public Color Color
		{
			get { return VentMode.Color; }
			set
			{
				VentMode.Color = value;
				RaisePropertyChanged("Color");
			}
		}

		public bool AllowRecirculation
		{
			get { return VentMode.AllowRecirculation; }
			set
			{
				VentMode.AllowRecirculation = value;
				RaisePropertyChanged("AllowRecirculation");
				// RecirculationPropsVisibility is derived from this flag, so its binding must be
				// refreshed as well.
				RaisePropertyChanged("RecirculationPropsVisibility");
			}
		}

		public int RecirculationType
		{
			get { return (int)VentMode.RecirculationType; }
			set
			{
				VentMode.RecirculationType = (RecirculationTypes)value;
				RaisePropertyChanged("RecirculationType");
			}
		}

		public Visibility RecirculationPropsVisibility
		{
			get { return AllowRecirculation ? Visibility.Visible : Visibility.Collapsed; }
		}

		public IEnumerable<DisabledComponentTypeVM> Components { get { return _components; } }

		public bool? AllComponentsAreChecked
		{
			get
			{
				// On an empty component list All returns true, so the getter reports true; mixed
				// states give null for an indeterminate checkbox.
				if (_components.All(c => c.IsEnabled))
					return true;
				if (_components.All(c => !c.IsEnabled))
					return false;
				return null;
			}
			set
			{
				// The indeterminate state can only be read, so setting null changes nothing.
				if (!value.HasValue)
					return;
				_components.ForEach(c => c.IsEnabled = value.Value);
				RaisePropertyChanged("AllComponentsAreChecked");
			}
		}

		internal void UpdateAllComponentsAreChecked()
		{
			// This lets the tri-state getter be re-queried after individual components change;
			// each component receives this view model when it is created.
			RaisePropertyChanged("AllComponentsAreChecked");
		}

		private void PopulateComponents()
		{
			_components.Clear();

			var method = AirService.Default.Method();
			var components = AirService.Default.ComponentTypes
				.Where(t => t.Id != Seal.IdValue)
				.Where(t => !method.SupressedConsumerTypeIds.Contains(t.Id))
				.OrderBy(t => t.Name)
				.Select(t => new DisabledComponentTypeVM(t, this));
			_components.AddRange(components);
		}

		private void Delete()
		{
			ParentVM.DeleteVentMode(this);
		}
	}
}
