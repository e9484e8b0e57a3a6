/*
 * Drives the properties section for one station item. The station's stored database id is read
 * through StationProperties and resolved to an AirControlSensor on each call of AirControlSensor,
 * so the display name and measurements reflect the current id. SelectSensorCommand opens the
 * picker dialog preselected on the current sensor. On a confirmed choice it stores the new id on
 * the station, raises a change for DbStationDisplayName and reloads the measurements.
 */
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Linq;

using BRASAREX.WelmeRen.Common;
using Ninject;

namespace BRASAREX.AirControlSensors
{
    /// <summary>
    /// Представляет логику секции свойств датчика воздушного сигнала
    /// </summary>
    internal class AirSensorPropertiesSectionVM : ViewModelBase
    {
        #region Constants

        /// <summary>
        /// Максимальное количество отображаемых измерений
        /// </summary>
        public const int MaxMeasurementCount = 20;

        #endregion

        #region Fields

        private RelayCommand _selectSensorCommand;
        /// <summary>
        /// Refilled in place by PopulateSensorMeasurements, and left empty when the station has no
        /// linked sensor.
        /// </summary>
        private readonly SmartCollection<AirSensorMeasurementVM> _measurements = new SmartCollection<AirSensorMeasurementVM>();

        #endregion

        #region Constructors

        public AirSensorPropertiesSectionVM(IRibItem station)
        {
            if (station == null)
                throw new System.ArgumentNullException("station");

            Station = station;

            PopulateSensorMeasurements();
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
                        SelectSensor();
                    }));
            }
        }

        #endregion

        #region Public Properties

        public IRibItem Station { get; private set; }

        /// <summary>
        /// Returns null when the station has no stored id; otherwise it asks the data provider,
        /// without the ErrorHandler wrapper used for the measurement load.
        /// </summary>
        private AirControlSensor AirControlSensor()
        {
            var dbStationId = StationProperties.DbStationId(Station);
            if (dbStationId == null)
                return null;

            return DataProvider.Default.AirControlSensorById(dbStationId.Value);
        }

        public string DbStationDisplayName
        {
            get
            {
                var sensor = AirControlSensor();
                if (sensor == null)
                    return "<Датчик не выбран>";

                // Sensor 12 with an empty name shows as "Датчик 12"; with the name "Hall" it shows
                // as "12 - Hall".
                return string.IsNullOrEmpty(sensor.DisplayName) ?
                    string.Format("Датчик {0}", sensor.Id) :
                    string.Format("{0} - {1}", sensor.Id, sensor.DisplayName);
            }
        }

        public ReadOnlyObservableCollection<AirSensorMeasurementVM> Measurements
        {
            get
            {
                return new ReadOnlyObservableCollection<AirSensorMeasurementVM>(_measurements);
            }
        }

        #endregion

        #region Source Changed

        private void SelectSensor()
        {
            var sensor = AirControlSensor();
            var selectorForm = new AirControlSensorSelectorForm(sensor == null ? (int?)null : sensor.Id)
            {
                Owner = IoC.Shell.OwnerForDialogs,
            };

            // A cancelled dialog, or one confirmed with no sensor chosen, leaves the station
            // unchanged.
            if (selectorForm.ShowDialog() != true || selectorForm.SelectedSensor == null)
                return;

            StationProperties.SetDbStationId(Station, selectorForm.SelectedSensor.Id);
            RaisePropertyChanged("DbStationDisplayName");

            PopulateSensorMeasurements();
        }

        private void PopulateSensorMeasurements()
        {
            var sensor = AirControlSensor();

            // Cleared before the null check, so a station without a sensor shows an empty list.
            _measurements.Clear();
            if (sensor == null)
                return;

            ErrorHandler.TryExecuteDbAction(() =>
            {
                // MaxMeasurementCount (20) is passed to the provider with the sensor id, and the
                // results are then shown newest first.
                _measurements.AddRange(
                    DataProvider.Default
                    .AirControlMeasurements(sensor.Id, MaxMeasurementCount)
                    .OrderByDescending(m => m.Date)
                    .Select(m => new AirSensorMeasurementVM(m)));
            });
        }
        #endregion
    }
}
