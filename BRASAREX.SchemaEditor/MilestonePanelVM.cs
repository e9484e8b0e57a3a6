/*
 * Shared view model behind the milestone panel. It lists the scene's milestones as MilestoneVM
 * rows and the user vent modes sorted by name, and it tracks the current milestone and vent mode.
 * Update rebuilds both lists only while the panel is visible, then marks the row that matches the
 * scene's CurrentMilestone. Setting CurrentVentModeId pushes the mode to the scene and refreshes
 * it. If a milestone is active and calculation by milestone selection is enabled, it then raises
 * an airflow calculation event once the UI is idle. MilestoneVM calls ClearSelectedMilestone
 * before selecting itself, which keeps at most one row selected.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// View model for panel MilestonePanel
    /// </summary>
    class MilestonePanelVM : ViewModelBase
    {
        private static readonly Guid ExecuteCalculateAirEventId = new Guid("4a599f99-3962-4715-b7a4-f7693426b6cf");
        private static MilestonePanelVM _default;

        /// <summary>
        /// Gets default MilestonePanelVM
        /// </summary>
        public static MilestonePanelVM Default => _default ?? (_default = new MilestonePanelVM());

        /// <summary>
        /// Gets collection of milestones
        /// </summary>
        public SmartCollection<MilestoneVM> Milestones => _milestones;
        private readonly SmartCollection<MilestoneVM> _milestones = new SmartCollection<MilestoneVM>();

        /// <summary>
        /// Gets milestones is empty or not. It uses for display "In the scheme are not been found milestones"
        /// </summary>
        public System.Windows.Visibility MilestonesIsEmpty => Milestones.Count == 0 ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;

        /// <summary>
        /// Updates view
        /// </summary>
        public void Update()
        {
            // Reading MilestonePanel.Default creates a panel if none exists yet.
            if (!MilestonePanel.Default.PanelIsVisible)
                return;
            PopulateVentModes();
            PopulateMilestones();
            Refresh();
        }

        public void UpdateVentModes()
        {
            if (!MilestonePanel.Default.PanelIsVisible) return;
            PopulateVentModes();
        }

        private void PopulateMilestones()
        {
            var milestones = IoC.Scene.Milestones();

            _milestones.Clear();
            _milestones.AddRange(milestones.Select(m => new MilestoneVM(this, m)));
            // The rows are rebuilt unselected, so the selection is restored from the scene right
            // after the refill.
            SetCurrentMilestone();
        }

        #region Ventilation Modes

        private readonly SmartCollection<VentMode> _ventModes = new SmartCollection<VentMode>();

        /// <summary>
        /// Each get returns a new wrapper over the same list; raising VentModes makes bindings
        /// fetch it again.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyObservableCollection<VentMode> VentModes => new ReadOnlyObservableCollection<VentMode>(_ventModes);

        private void PopulateVentModes()
        {
            _ventModes.Clear();
            
            // Only UserVentMode entries are listed, ordered by DisplayName.
            _ventModes.AddRange(VentModeService.Default.VentModes.OfType<UserVentMode>().OrderBy(m => m.DisplayName));
            RaisePropertyChanged(nameof(VentModes));
            
            // With no user modes, CurrentVentModeId keeps its previous value and the scene is not
            // touched.
            if (_ventModes.Count == 0)
                return;
            // The scene's current mode wins; otherwise the first mode alphabetically is chosen.
            // Assigning through the setter pushes a changed id to the scene.
            CurrentVentModeId = IoC.Scene.CurrentVentModeId == null
                ? _ventModes.First().Id
                : IoC.Scene.CurrentVentModeId.Value;
            RaisePropertyChanged(nameof(CurrentVentModeId));
        }

        private Guid _currentVentModeId;
        public Guid CurrentVentModeId
        {
            get => _currentVentModeId;
            set
            {
                // An unchanged id returns early, so the scene is neither re-applied nor refreshed.
                if (_currentVentModeId == value) return;
                _currentVentModeId = value;

                IoC.Scene.SetVentMode(_currentVentModeId, true);
                IoC.Scene.Refresh();

                RaisePropertyChanged(nameof(CurrentVentModeId));
                if (IoC.Scene.CurrentMilestone == null)
                    return;

                // The event is deferred until the UI is idle, after the scene refresh above.
                if (AirflowCalculationProperties.Default.CalculateByMilestoneSelection)
                    UIHelpers.InvokeOnIdle(() => IoC.Shell.RaiseShellEvent(ExecuteCalculateAirEventId));
            }
        }

        #endregion Ventilation Modes

        public void SetCurrentMilestone()
        {
            ClearSelectedMilestone();
            var currentMilestone = IoC.Scene.CurrentMilestone;
            if (currentMilestone == null)
                return;
            // Rows match by string equality of Date with the milestone's Value; if nothing
            // matches, every row stays deselected.
            var milestoneVM = _milestones.FirstOrDefault(m => m.Date.Equals(currentMilestone.Value));
            if (milestoneVM != null)
                milestoneVM.IsSelected = true;
        }

        public void ClearSelectedMilestone()
        {
            foreach (var milestone in _milestones)
                milestone.IsSelected = false;
        }
        private void Refresh()
        {
            RaisePropertyChanged(nameof(MilestonesIsEmpty));
        }
    }
}
