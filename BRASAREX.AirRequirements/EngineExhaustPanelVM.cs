/*
 * Builds a sorted engine list for the exhaust panel. It merges engine items placed on the scene
 * with engine components declared in mine sections, keyed by engine id so each engine appears
 * once. The list is rebuilt on construction, on scene reload, on the refresh command, and whenever
 * the text filter is applied or cleared. A visual-object change refreshes only the matching entry.
 * The show command moves the scene to a placed engine and selects it.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// View model of engine exhaust panel.
	/// </summary>
	class EngineExhaustPanelVM : ViewModelBase
	{
		#region Construction
		public EngineExhaustPanelVM()
		{
			Refresh();

			IoC.Scene.SceneReloaded += (o, e) => Refresh();

			IoC.Scene.VisualObjectChanged += (o, e) =>
			{
				// A changed object is matched by id whether it is a rib item or an air component;
				// any other object is ignored.
				Guid? changedObjectId = (e.TargetObject as IRibItem)?.Id;
				if (changedObjectId == null)
					changedObjectId = (e.TargetObject as IAirComponent)?.Id;

				if (changedObjectId != null)
				{
					// Only an entry already in the current, possibly filtered, list is refreshed;
					// any other id does nothing.
					_engines.FirstOrDefault(ee => ee.Engine.Id == changedObjectId)?.Refresh();
				}
			};
		}
		#endregion


		#region Command - refresh
		private void Refresh()
		{
			PopulateEngines();
		}

		private RelayCommand _refreshCommand;
		public ICommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new RelayCommand((args) =>
		{
			Refresh();
		}));
		#endregion


		#region Command - filter
		private RelayCommand _filterCommand;
		public RelayCommand FilterCommand => _filterCommand ?? (_filterCommand = new RelayCommand(
			(args) =>
			{
				// The filter can run only while the filter text is non-empty.
				return !string.IsNullOrEmpty(FilterValue);
			},
			(args) =>
			{
				Filter();
			}));
		#endregion


		#region Show engine command
		private RelayCommand _showEngineCommand;
		public ICommand ShowEngineCommand => _showEngineCommand ?? (_showEngineCommand = new RelayCommand(
			(args) =>
			{
				ShowEngine();
			}));
		#endregion
		
		
		#region Public properties
		private SmartCollection<EngineExhaustVM> _engines = new SmartCollection<EngineExhaustVM>();
		/// <summary>
		/// Each read creates a new read-only wrapper around the same collection, so changes to
		/// _engines still reach bound views.
		/// </summary>
		public ReadOnlyObservableCollection<EngineExhaustVM> Engines => new ReadOnlyObservableCollection<EngineExhaustVM>(_engines);

		private EngineExhaustVM _selectedEngine = null;
		public EngineExhaustVM SelectedEngine
		{
			get { return _selectedEngine; }
			set { _selectedEngine = value; RaisePropertyChanged(nameof(SelectedEngine)); }
		}

		private bool _enginesAreFiltered = false;
		private string _filterValue;

		public string FilterValue
		{
			get { return _filterValue; }
			set
			{
				// Null is ignored. Setting an empty string while a filter is active turns
				// filtering off and reloads the full list.
				if (value == null) return;
				_filterValue = value;
				if (string.IsNullOrEmpty(value))
				{
					if (_enginesAreFiltered)
						ClearFilter();
				}
				FilterCommand.RefreshCanExecute();
				RaisePropertyChanged(nameof(FilterValue));
			}
		}
		#endregion


		#region Filtererrs
		private bool EngineIsFilterVisible(EngineExhaustVM engineVM)
		{
			if (!_enginesAreFiltered)
				return true;

			// Filtering is a case-insensitive substring match. For example, filter "CAT" matches
			// the description "loader cat-3" because both sides are lower-cased.
			string filterValue = FilterValue.ToLower();

			return engineVM.Description.ToLower().Contains(filterValue);
		}
		#endregion


		#region Engines retrieval
		private void PopulateEngines()
		{
			_engines.Clear();

			// Prepare dictionary of existing engines from the scene
			var allEngines = IoC.Scene.RibItems().Where(i => i.ItemCode == EngineTemplate.ItemCode).Select(i => new EngineExhaustVM(new RibItemComponent(i))).ToDictionary(e => e.Engine.Id);

			// Add engines not placed on the scene
			var sections = IoC.MineSections.Sections.ToList();
			for (int sectionIndex = 0; sectionIndex < sections.Count; sectionIndex++)
			{
				var components = MineSectionProps.VanillaComponents(sections[sectionIndex]).Where(c => c.TypeId == Engine.IdValue).ToList();
				for (int componentIndex = 0; componentIndex < components.Count; componentIndex++)
				{
					VanillaComponent component = components[componentIndex];
					// Scene engines take precedence: a section component whose id already came
					// from the scene is skipped.
					if (!allEngines.ContainsKey(component.Id))
					{
						allEngines.Add(component.Id, new EngineExhaustVM(component));
					}
				}
			}

			// Add final results - only those which are visible with the filter
			_engines.AddRange(allEngines.Values.Where(e => EngineIsFilterVisible(e)).OrderBy(e => e.Description));
		}
		#endregion


		#region Filtering
		private void Filter()
		{
			if (string.IsNullOrEmpty(FilterValue))
				return;

			_enginesAreFiltered = true;
			PopulateEngines();
		}

		private void ClearFilter()
		{
			_enginesAreFiltered = false;
			PopulateEngines();
		}
		#endregion


		#region Show
		private void ShowEngine()
		{
			if (SelectedEngine == null) return;

			// Only engines placed on the scene can be shown; components that exist only in a
			// section have no scene item and are ignored.
			if (SelectedEngine.Engine is RibItemComponent)
			{
				var ribItem = (SelectedEngine.Engine as RibItemComponent).RibItem;
				IoC.Scene.MoveToLocation(ribItem.Location);

				new SetSelectedObjectCommand(ribItem).Execute().Register();
			}
		}
		#endregion
	}
}
