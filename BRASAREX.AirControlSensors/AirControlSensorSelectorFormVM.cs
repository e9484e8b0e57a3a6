/*
 * Backs the sensor picker. It loads every sensor from DataProvider.Default sorted by id, wraps
 * each in AirControlSensorVM and keeps one selected. Non-empty FilterValue text enables
 * FilterCommand, which sets the filtered flag and reloads the list, keeping only sensors whose id
 * or lower-cased name contains the lower-cased text. SelectSensorCommand raises SensorSelected for
 * the hosting window, and each reload tries to keep a selection.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirControlSensors
{
    /// <summary>
    /// Представляет логику окна выбора устройства
    /// </summary>
    internal class AirControlSensorSelectorFormVM : ViewModelBase
    {
        #region Fields

        private RelayCommand _selectSensorCommand;
        private RelayCommand _filterCommand;

        /// <summary>
        /// Set by both Filter and ClearFilter; while true, reloads pass each sensor through
        /// AirControlSensorIsFilterVisible.
        /// </summary>
        private bool _sensorsAreFiltered;
        private AirControlSensorVM _selectedSensor;
        private string _filterValue;

        /// <summary>
        /// One instance for the view model's whole life; reloads clear and refill it rather than
        /// replace it, so views bound through Sensors see the changes.
        /// </summary>
        private readonly SmartCollection<AirControlSensorVM> _sensors = new SmartCollection<AirControlSensorVM>();

        #endregion

        #region Constructors

        public AirControlSensorSelectorFormVM(int? selectedSensorId)
        {
            PopulateSensors(selectedSensorId);
        }

        #endregion

        #region Public Commands

        public ICommand SelectSensorCommand
        {
            get
            {
                return _selectSensorCommand ?? (_selectSensorCommand = new RelayCommand(
                    args =>
                    {
                        return SelectedSensor != null;
                    },
                    args =>
                    {
                        SelectSensor();
                    }));
            }
        }

        public ICommand FilterCommand
        {
            get
            {
                return _filterCommand ?? (_filterCommand = new RelayCommand(
                    args =>
                    {
                        return !string.IsNullOrEmpty(FilterValue);
                    },
                    args =>
                    {
                        Filter();
                    }));
            }
        }

        #endregion

        #region Public Properties

        public string FilterValue
        {
            get
            {
                return _filterValue;
            }
            set
            {
                if (_filterValue == value)
                    return;

                _filterValue = value;

                // Emptying the text after a filter was applied reloads the list; with an empty
                // FilterValue every sensor passes the visibility check, so all sensors show again.
                if (string.IsNullOrEmpty(_filterValue) && _sensorsAreFiltered)
                    ClearFilter();

                RaisePropertyChanged("FilterValue");
                ((RelayCommand)FilterCommand).RefreshCanExecute();
            }
        }

        public AirControlSensorVM SelectedSensor
        {
            get
            {
                return _selectedSensor;
            }
            set
            {
                if (_selectedSensor == value)
                    return;

                _selectedSensor = value;

                RaisePropertyChanged("SelectedSensor");
                ((RelayCommand)SelectSensorCommand).RefreshCanExecute();
            }
        }

        public ReadOnlyObservableCollection<AirControlSensorVM> Sensors
        {
            get
            {
                return new ReadOnlyObservableCollection<AirControlSensorVM>(_sensors);
            }
        }

        #endregion

        #region Events

        public event EventHandler SensorSelected;

        #endregion

        #region Private Methods

        /// <summary>
        /// Matches case-insensitively against the lower-cased filter. For filter "ab", a sensor
        /// named "Lab 3" matches through "lab 3", and filter "12" matches id 112.
        /// </summary>
        private bool AirControlSensorIsFilterVisible(AirControlSensorVM sensor)
        {
            if (string.IsNullOrEmpty(FilterValue)) return true;

            var filterValue = FilterValue.ToLower();

            if (sensor.Id.Contains(filterValue))
                return true;

            if (sensor.DisplayName.ToLower().Contains(filterValue))
                return true;

            return false;
        }

        /// <summary>
        /// Заполняет список устройств
        /// </summary>
        private void PopulateSensors(int? selectedSensorId = null)
        {
            // The old selection is captured before clearing because the rebuilt list holds new
            // AirControlSensorVM objects, so it can be found again only by Sensor.Id.
            var oldSelectedSensor = SelectedSensor;
            SelectedSensor = null;
            _sensors.Clear();

            ErrorHandler.TryExecuteDbAction(() =>
            {
                if (_sensorsAreFiltered)
                {
                    _sensors.AddRange(
                        DataProvider.Default
                        .AirControlSensors()
                        .OrderBy(s => s.Id)
                        .Select(s => new AirControlSensorVM(s))
                        .Where(s => AirControlSensorIsFilterVisible(s)));
                }
                else
                {
                    _sensors
                        .AddRange(
                            DataProvider.Default
                            .AirControlSensors()
                            .OrderBy(s => s.Id)
                            .Select(s => new AirControlSensorVM(s)));
                }
            });

            // Selection fallback works as follows. With selectedSensorId 7 and sensor 7 in the
            // list, that sensor is chosen; if 7 is absent, the previous selection's id is tried;
            // if that is absent too, the first sensor by id is taken. An empty list leaves
            // SelectedSensor null.
            if (selectedSensorId != null)
                SelectedSensor = _sensors
                    .FirstOrDefault(s => s.Sensor.Id == selectedSensorId.Value);

            if (SelectedSensor == null && oldSelectedSensor != null)
                SelectedSensor = _sensors
                    .FirstOrDefault(s => s.Sensor.Id == oldSelectedSensor.Sensor.Id);

            if (SelectedSensor == null)
                SelectedSensor = _sensors
                    .FirstOrDefault();
        }

        private void Filter()
        {
            if (string.IsNullOrEmpty(FilterValue)) return;

            _sensorsAreFiltered = true;

            PopulateSensors();
            _filterCommand.RefreshCanExecute();
        }

        private void ClearFilter()
        {
            // Reached only from the FilterValue setter with empty text, so the reload below shows
            // every sensor.
            _sensorsAreFiltered = true;

            PopulateSensors();
            _filterCommand.RefreshCanExecute();
        }

        private void SelectSensor()
        {
            if (SelectedSensor == null)
                return;

            if (SensorSelected != null)
                SensorSelected(this, EventArgs.Empty);
        }

        #endregion
    }
}
