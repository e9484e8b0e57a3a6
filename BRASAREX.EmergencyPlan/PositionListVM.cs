/*
 * Keeps a sorted, optionally filtered list of emergency position view models in step with the
 * scene, plus a second list of dangerous positions for the selected rib. Scene events (position
 * nodes added or removed, reload, selection change) and one shell event rebuild the list through
 * PopulatePositions, while a change to a single position node only refreshes its existing entry.
 * Two filters share _positionsAreFiltered: the text in FilterStr, applied by FilterCommand, and an
 * id filter set by ShowOnlyOnePosition, which wins when present. The dangerous list is filled only
 * on request by ShowDangerousPositions, and every rebuild empties it again.
 */
namespace BRASAREX.EmergencyPlan
{
	using System.Windows;
	using System.Collections.ObjectModel;
	using System.Collections.Generic;
	using System.Linq;
	using BRASAREX.WelmeRen.Common;

	/// <summary>
	/// Клиентское представление аварийных позиций
	/// </summary>
	internal class PositionListVM : ViewModelBase
	{
		public static readonly System.Guid NodeCategoryIdValue = new System.Guid(@"27D6C811-C0DE-43F2-8759-05748F28DE2A");

		/// <summary>
		/// True only after Filter has run with text or an id; ClearFilter resets it. While true,
		/// every rebuild passes entries through PositionIsFilterVisible.
		/// </summary>
		private bool _positionsAreFiltered;
		/// <summary>
		/// Id of the main position picked by ShowOnlyOnePosition; while set, it replaces the text
		/// match.
		/// </summary>
		private System.Nullable<System.Guid> _idFilter;
		private System.Windows.Visibility _showDangerousPositionsButtonVisibility;

		/// <summary>
		/// Backing list behind Positions, cleared and refilled on each rebuild.
		/// </summary>
		readonly SmartCollection<PositionVM> _filteredPositions = new SmartCollection<PositionVM>();

		public RelayCommand FilterCommand
		{
			get;
			private set;
		}

		public RelayCommand ClearFilterCommand
		{
			get;
			private set;
		}

		public ShowDangerousPositionsCommand ShowDangerousPositionsCommand
		{
			get;
			private set;
		}

		public DownloadAllReportsCommand DownloadAllReportsCommand
		{
			get;
			private set;
		}
		public DownloadAllReportsCommand DownloadAllReportsOldFormatCommand
		{
			get;
			private set;
		}

		public static PositionListVM Default 
		{ 
			get;
			private set;
		}

		public PositionListVM()
		{
			// Default points at the most recently constructed instance; a second construction
			// replaces it.
			Default = this;
			InitializeCommands();
			IScene scene = IoC.Scene;
			// Only a node whose template is a Position triggers a rebuild; non-node targets are
			// skipped.
			scene.VisualObjectAdded += (o, e) => 
			{ 
				// One position node among the targets is enough; the list is rebuilt once per
				// event, not once per node.
				bool relevant = false;
				foreach (var item in e.TargetObjects)
				{
					if(!(item is INode))
					{
						continue;
					}
					if (((INode)item).Template is Position)
					{
						relevant = true;
					}
				}
				if (relevant)
				{
					PopulatePositions();
				}
			};
			scene.VisualObjectRemoved += (o, e) => 
			{ 
				bool relevant = false;
				foreach (var item in e.TargetObjects)
				{
					if (!(item is INode))
					{
						continue;
					}
					if (((INode)item).Template is Position)
					{
						relevant = true;
					}
				}
				if (relevant)
				{
					PopulatePositions();
				}
			};
			// A changed position is refreshed in place rather than rebuilt, so its place in the
			// sorted list and its filter result stay as they were until the next rebuild.
			scene.VisualObjectChanged += (o, e) => 
			{
				if (!(e.TargetObject is INode))
				{
					return;
				}
				INode node = (INode)e.TargetObject;
				if (node.Template is Position)
				{
					UpdatePosition(node);
				}
			};
			scene.SceneReloaded += (o, e) => PopulatePositions();
			// Selection matters because PopulatePositions narrows the list to the last selected
			// rib.
			scene.SelectionChanged += (o, e) => PopulatePositions(); 
			// This option changes which nodes FindPositions returns, so the list must be rebuilt.
			IoC.Shell.OnShellEvent += (o, e) =>
			{
				if (e.EventId == PositionOptionsForm.ShowOnlyVisiblePositionsEventId)
				{
					PopulatePositions();
				}
			};
			PopulatePositions();
		}

		public void Activate()
		{
			PopulatePositions();
		}

		private readonly SmartCollection<PositionVM> _dangerousPositions = new SmartCollection<PositionVM>();
		public string FilterStr
		{
			get
			{
				return _strFilter;
			}
			set
			{
				// Null is ignored, so _strFilter is always a string when PositionIsFilterVisible
				// trims and lowercases it.
				if (value == null)
				{
					return;
				}
				if (_strFilter == value)
				{
					return;
				}
				_strFilter = value;
				// Emptying the text while a filter is active clears both filters, including an id
				// filter, and rebuilds the list.
				if (string.IsNullOrEmpty(_strFilter) && _positionsAreFiltered)
				{
					ClearFilter();
				}
				// InitializeCommands listens for this name to re-evaluate CanExecute of both
				// filter commands.
				RaisePropertyChanged(@"FilterStr");
			}
		}

		string _strFilter = string.Empty;

		public ReadOnlyObservableCollection<PositionVM> Positions
		{
			get
			{
				// Each read creates a new read-only wrapper, but changes to _filteredPositions
				// still reach bound controls through it.
				return new ReadOnlyObservableCollection<PositionVM>(_filteredPositions);
			}
		}

		public ReadOnlyObservableCollection<PositionVM> DangerousPositions
		{
			get
			{
				return new ReadOnlyObservableCollection<PositionVM>(_dangerousPositions);
			}
		}

		public void Refresh()
		{
			PopulatePositions();
		}

		private void InitializeCommands()
		{
			// Both commands are enabled only while FilterStr has text, so an id filter with empty
			// text is dropped through ShowOnlyOnePosition(null) instead.
			FilterCommand = new RelayCommand(
				(param) => (!string.IsNullOrEmpty(FilterStr)), 
				(param) => Filter());
			ClearFilterCommand = new RelayCommand(
				(param) => (!string.IsNullOrEmpty(FilterStr)),
				(param) => ClearFilter());
			ShowDangerousPositionsCommand = new ShowDangerousPositionsCommand();
			DownloadAllReportsCommand = new DownloadAllReportsCommand(false);
			DownloadAllReportsOldFormatCommand = new DownloadAllReportsCommand(true);
			this.PropertyChanged += (o, e) => 
			{ 
				if (e.PropertyName == @"FilterStr")
				{
					FilterCommand.RefreshCanExecute();
					ClearFilterCommand.RefreshCanExecute();
				}
			};
		}

		private IEnumerable<INode> FindPositions()
		{
			// Without the visible-only option, every node with Position.CodeValue is returned.
			// Otherwise visible position nodes are mapped to their main position and
			// de-duplicated, so two visible parts of one position give one entry.
			if(!PositionOptions.Default.ShowOnlyVisiblePositions)
			{
				return IoC.Scene.Nodes(Position.CodeValue);
			}
			return IoC.Scene.VisibleNodes().Where(n => n.IsPosition()).Select(n => PositionProperties.MainPosition(n)).Distinct();
		}

		private bool PositionIsFilterVisible(PositionVM positionVM)
		{
			if (_idFilter.HasValue)
			{
				return positionVM.Position.Id == _idFilter.Value;
			}
			// The match ignores case and searches both name and description for the trimmed text.
			// Example: FilterStr "  " is not empty, so filtering runs, but the trimmed text is "",
			// and every position matches.
			return (positionVM.Name.ToLower().Contains(FilterStr.Trim().ToLower()) || positionVM.Description.ToLower().Contains(FilterStr.Trim().ToLower()));
		}

		private string PositionFullName(INode node)
		{
			// Sort key: the name, plus "." and the scenario number when one exists, e.g. name "12"
			// and scenario "3" give "12.3".
			string scenarioNumber = PositionProperties.ScenarioNumber(node);
			if(!string.IsNullOrEmpty(scenarioNumber))
			{
				return string.Format(@"{0}.{1}", PositionProperties.Name(node), scenarioNumber);
			}
			return PositionProperties.Name(node);
		}

		System.Windows.Visibility _ribFilterTitleVisibility = System.Windows.Visibility.Collapsed;
		public System.Windows.Visibility RibFilterTitleVisibility
		{
			get
			{
				return _ribFilterTitleVisibility;
			}
			set
			{
				if(_ribFilterTitleVisibility == value)
				{
					return;
				}
				_ribFilterTitleVisibility = value;
				RaisePropertyChanged(@"RibFilterTitleVisibility");
			}
		}

		public System.Windows.Visibility ShowDangerousPositionsButtonVisibility
		{
			get
			{
				return _showDangerousPositionsButtonVisibility;
			}
			set
			{
				if (_showDangerousPositionsButtonVisibility == value)
				{
					return;
				}
				_showDangerousPositionsButtonVisibility = value;
				RaisePropertyChanged(@"ShowDangerousPositionsButtonVisibility");
			}
		}

		System.Windows.Visibility _dangerousPositionsVisibility = System.Windows.Visibility.Collapsed;
		public System.Windows.Visibility DangerousPositionsVisibility
		{
			get
			{
				return _dangerousPositionsVisibility;
			}
			set
			{
				if(_dangerousPositionsVisibility == value)
				{
					return;
				}
				_dangerousPositionsVisibility = value;
				RaisePropertyChanged(@"DangerousPositionsVisibility");
			}
		}

		/// <summary>
		/// Both lists are cleared first, so dangerous positions already shown disappear until
		/// ShowDangerousPositions is run again.
		/// </summary>
		private void PopulatePositions()
		{
			_filteredPositions.Clear();
			_dangerousPositions.Clear();
			// If the last selected object is a rib, only positions linked to that rib are listed.
			// The rib title and the dangerous-positions button are then shown, and the dangerous
			// list stays hidden.
			IRib currentRib = IoC.Scene.LastSelected as IRib;
			IEnumerable<INode> foundPositions;
			if(currentRib == null)
			{
				foundPositions = FindPositions();
				RibFilterTitleVisibility = System.Windows.Visibility.Collapsed;
				ShowDangerousPositionsButtonVisibility = System.Windows.Visibility.Collapsed;
				DangerousPositionsVisibility = System.Windows.Visibility.Collapsed;
			}
			else
			{
				foundPositions = FindPositions().Where(p => PositionProperties.Rib(p, currentRib.Id) != null);
				RibFilterTitleVisibility = System.Windows.Visibility.Visible;
				ShowDangerousPositionsButtonVisibility = System.Windows.Visibility.Visible;
				DangerousPositionsVisibility = System.Windows.Visibility.Collapsed;
			}
			AlphaNumericComparer comparer = new AlphaNumericComparer();
			if (!_positionsAreFiltered)
			{
				// The text filter runs on the PositionVM objects after sorting because
				// PositionIsFilterVisible reads their Name and Description.
				_filteredPositions.AddRange(foundPositions.OrderBy(PositionFullName, comparer).Select(p => new PositionVM(p)));
				return;
			}
			_filteredPositions.AddRange(foundPositions.OrderBy(PositionFullName, comparer).Select(p => new PositionVM(p)).Where(PositionIsFilterVisible));
		}

		public static void OpenFileIfNeeded(INode position)
		{
			// Nothing is opened unless ApplyingErPlanMode is on and automatic export is enabled in
			// the options.
			if (!IoC.Scene.HasDisplayModeEnabled(ApplyingErPlanMode.ModeId))
			{
				return;
			}
			if (!PositionOptions.Default.AutomaticBrasarexExport)
			{
				return;
			}
			INode mainPos = PositionProperties.MainPosition(position);
			string paths = PositionProperties.AccidentPaths(mainPos);
			List<PrecautionsData> precautions = mainPos.GetPrecautions();
			List<RouteSettings> routeSettings = mainPos.GetRoutes();
			// A main position with accident paths, precautions or routes gets a generated report;
			// any other opens its document.
			if (!string.IsNullOrEmpty(paths) || precautions.Count > 0 || routeSettings.Count > 0)
			{
				Utils.GenerateAndDownloadReport(mainPos, true);
			}
			else
			{
				mainPos.OpenDocument();
			}
		}

		/// <summary>
		/// Works only with a rib selected. The result keeps the order returned by SelectPositions,
		/// unsorted, and goes through the same filter as the main list.
		/// </summary>
		internal void ShowDangerousPositions()
		{
			IRib currentRib = IoC.Scene.LastSelected as IRib;
			if (currentRib == null)
			{
				return;
			}
			List<INode> foundPositions = new List<INode>();
			foundPositions.AddRange(new ApplicablePositionSelectionTask().SelectPositions(currentRib, ErPlanAlgorithm.Default.CurrentVentMode));
			if (!_positionsAreFiltered)
			{
				_dangerousPositions.AddRange(foundPositions.Select(p => new PositionVM(p)));
			}
			else
			{
				_dangerousPositions.AddRange(foundPositions.Select(p => new PositionVM(p)).Where(PositionIsFilterVisible));
			}
			// The button is swapped for the list it reveals.
			ShowDangerousPositionsButtonVisibility = System.Windows.Visibility.Collapsed;
			DangerousPositionsVisibility = System.Windows.Visibility.Visible;
		}

		private void RemovePosition(INode node)
		{
			PositionVM foundPosition = _filteredPositions.FirstOrDefault(p => p.Position.Id == node.Id);
			if (foundPosition != null)
			{
				_filteredPositions.Remove(foundPosition);
			}
		}

		private void UpdatePosition(INode node)
		{
			// Only entries currently in the filtered list are refreshed; they are found by node
			// id.
			PositionVM foundPosition = _filteredPositions.FirstOrDefault(p => p.Position.Id == node.Id);
			if(foundPosition != null)
			{
				foundPosition.Refresh();
			}
		}

		private void Filter()
		{
			// With neither text nor an id, Filter leaves all state unchanged.
			if (string.IsNullOrEmpty(FilterStr) && !_idFilter.HasValue)
			{
				return;
			}
			_positionsAreFiltered = true;
			PopulatePositions();
		}

		private void ClearFilter()
		{
			// _positionsAreFiltered is still true here, so clearing non-empty text re-enters
			// ClearFilter through the setter. The list is rebuilt twice, and the inner call stops
			// at the setter's equality check.
			FilterStr = string.Empty;
			_idFilter = null;
			_positionsAreFiltered = false;
			PopulatePositions();
		}

		/// <summary>
		/// Passing null drops only the id filter. With empty text, _positionsAreFiltered stays
		/// true, but every entry then passes the empty text match, so the full list returns.
		/// </summary>
		public void ShowOnlyOnePosition(INode position)
		{
			if (position != null)
			{
				// The filter stores the main position's id, matching what FindPositions lists in
				// visible-only mode.
				_idFilter = PositionProperties.MainPosition(position).Id;
				Filter();
			}
			else if (_idFilter.HasValue)
			{
				_idFilter = null;
				if (string.IsNullOrEmpty(FilterStr))
				{
					PopulatePositions();
				}
				else
				{
					Filter();
				}
			}
		}
	}
}
