/*
 * Wraps one sensor value row for editing. A row built with null data is the blank entry line:
 * setting TagName or SensorValue on it first creates the data object and raises NewItemWasCreated,
 * so a listener can treat the row as a real entry. Deleting a row goes through the parent sensor
 * view model.
 */
namespace BRASAREX.EmergencyPlan.UI.Forms.SensorsData
{
    using System;
    using System.Windows.Input;

    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Строка значения датчика; пустая строка (без данных) служит для ввода нового значения.
    /// </summary>
    public class SensorValuesVM : ViewModelBase
    {
        private SensorValues _sensorValue;
        private readonly SensorVM _parentVm;
        private RelayCommand _deleteCommand;

        public SensorValuesVM(SensorValues sensorValue, SensorVM parentVm)
        {
            _sensorValue = sensorValue;
            // The parent is required because Delete calls back into it to remove this row.
            _parentVm = parentVm ?? throw new ArgumentNullException(nameof(parentVm));
        }

        /// <summary>
        /// Raised at most once per row, on the first edit of a blank row. It fires before the
        /// edited value is written into the new object.
        /// </summary>
        public event EventHandler NewItemWasCreated;

        public SensorValues SensorValueData => _sensorValue;

        public ICommand DeleteCommand => _deleteCommand ?? (_deleteCommand = new RelayCommand(e => Delete()));

        public string TagName
        {
            get => _sensorValue?.TagName;
            set
            {
                if (_sensorValue == null) CreateNewItem();
                _sensorValue.TagName = value;
                RaisePropertyChanged(nameof(TagName));
            }
        }

        public string SensorValue
        {
            get => _sensorValue?.SensorValue;
            set
            {
                if (_sensorValue == null) CreateNewItem();
                _sensorValue.SensorValue = value;
                RaisePropertyChanged(nameof(SensorValue));
            }
        }

        private void CreateNewItem()
        {
            _sensorValue = new SensorValues();
            NewItemWasCreated?.Invoke(this, EventArgs.Empty);
        }

        private void Delete()
        {
            // The blank row has no data to remove, so deleting it does nothing.
            if (_sensorValue == null) return;
            _parentVm.RemoveSensorValue(this);
        }
    }
}
