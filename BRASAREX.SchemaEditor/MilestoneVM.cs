/*
 * Wraps one milestone as a list row. It copies the date string, name and object count at
 * construction and exposes the selection state together with the brushes derived from it.
 * Selecting the row clears the other rows through the owning MilestonePanelVM, makes this date the
 * scene's current milestone, clears the object selection and switches to milestone display mode.
 * It may also request an airflow calculation.
 */
using System;
using System.Windows.Input;
using System.Windows.Media;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    class MilestoneVM : ViewModelBase
    {
        private static readonly Guid ExecuteCalculateAirEventId = new Guid("4a599f99-3962-4715-b7a4-f7693426b6cf");
        private readonly MilestonePanelVM _panelVM;

        public MilestoneVM(MilestonePanelVM panelVM, IMilestone milestone)
        {
            if (milestone == null)
                throw new ArgumentNullException(nameof(milestone));
            // Both arguments are required; the panel reference is used later to clear the sibling
            // rows.
            _panelVM = panelVM ?? throw new ArgumentNullException(nameof(panelVM));

            // Date holds the milestone's Value; it is passed to the scene on selection and used by
            // MilestonePanelVM to find this row again.
            Date = milestone.Value;
            DisplayName = milestone.DisplayName;
            CountObjects = milestone.Count;
        }

        #region Properties

        public string Date { get; private set; }
        public string DisplayName { get; private set; }
        public int CountObjects { get; private set; }

        private RelayCommand _selectMilestoneCommand;
        public ICommand SelectMilestoneCommand => _selectMilestoneCommand ?? (_selectMilestoneCommand = new RelayCommand(this.SelectMilestone));

        private void SelectMilestone(object e)
        {
            // A click on an already selected row does nothing, so the display switch and
            // calculation are not repeated.
            if (IsSelected) return;
            // The other rows are cleared first so that only this row ends up selected.
            _panelVM.ClearSelectedMilestone();
            IsSelected = true;
            IoC.Scene.SetCurrentMilestone(Date);

            new ClearSelectionCommand().Execute().Register();
            // Entering this mode also makes MilestonePanel call SetCurrentMilestone, which
            // reselects this row by Date.
            IoC.Scene.EnableDisplayMode(ViewMilestoneMode.ModeId);
            IoC.Scene.Refresh();

            // Uses the same event id as MilestonePanelVM, deferred until the UI is idle.
            if (AirflowCalculationProperties.Default.CalculateByMilestoneSelection)
                UIHelpers.InvokeOnIdle(() => IoC.Shell.RaiseShellEvent(ExecuteCalculateAirEventId));
        }


        private readonly SolidColorBrush _selectedBackgroundBrush = new SolidColorBrush(Color.FromRgb(0xCB, 0xE8, 0xF6));
        private readonly SolidColorBrush _selectedBorderBrush = new SolidColorBrush(Color.FromRgb(0x26, 0xA0, 0xDA));
        private readonly SolidColorBrush _defaultBorderBrush = new SolidColorBrush(Color.FromRgb(0xEE, 0xEE, 0xEE));

        public Brush Background => IsSelected ? _selectedBackgroundBrush : Brushes.White;
        public Brush BorderBrush => IsSelected ? _selectedBorderBrush : _defaultBorderBrush;

        private bool _isSelected;
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (_isSelected == value) return;

                _isSelected = value;
                // Background and BorderBrush derive from IsSelected, so all three are raised
                // together.
                RaisePropertyChanged(nameof(IsSelected));
                RaisePropertyChanged(nameof(Background));
                RaisePropertyChanged(nameof(BorderBrush));
            }
        }

        #endregion
    }
}
