/*
 * Edits one sensor template as a row of the sensors form, and edits that template's value rows. A
 * null template marks the blank row at the end of the list. Setting the name or operator on that
 * blank row creates a model and raises NewItemWasCreated, so the parent can append a new blank
 * row. The value rows follow the same pattern: they are loaded from SensorsService by the
 * template's Id and always end with a blank SensorValuesVM. The row reads search text from
 * SensorsFormVM and asks it to refresh the OK state or remove the row. IDataErrorInfo flags an
 * empty name.
 */
namespace BRASAREX.EmergencyPlan.UI.Forms.SensorsData
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;

    using BRASAREX.WelmeRen.Common;
    using BRASAREX.EmergencyPlan;
    using BRASAREX.EmergencyPlan.UI.Accidents.Services.Precaution_Sensors;
    using Common = BRASAREX.WelmeRen.Common;
    /// <summary>
    /// Модель представления для быстрого добавления нового объекта.
    /// </summary>
    public class SensorVM : ViewModelBase, IDataErrorInfo
    {
        #region Private fields

        /// <summary>
        /// Null while this is the blank trailing row. EditElementsVisibility, Delete and the
        /// SensorTag and SensorHandValue setters test it to decide whether to act.
        /// </summary>
        private Common.Services.Visual_Objects.Node.Precaution_Sensors.SensorsModel _template;

        #endregion Private fields

        #region Public events

        /// <summary>
        /// Возникает при создании нового объекта,
        /// позволяет отследить создание, чтобы создать еще одну новую запись для ввода.
        /// </summary>
        public event EventHandler NewItemWasCreated;

        #endregion Public events

        /// <summary>
        /// Gives out the live model held in _template. SensorsFormVM reads its Id and fields when
        /// saving, and treats rows where it is null as blank rows.
        /// </summary>
        public Common.Services.Visual_Objects.Node.Precaution_Sensors.SensorsModel Sensor
        {
            get { return _template; }
        }

        #region Public properties

        /// <inheritdoc />
        public ICommand DeleteCommand
        {
            // The command is created on first read and cached. Delete returns at once on the blank
            // row.
            get { return _deleteCommand ?? (_deleteCommand = new RelayCommand(e => Delete())); }
        }

        /// <summary>
        /// Yields two new items on every read. Value 0 carries the AndId text and value 1 the OrId
        /// text, and the chosen Value is what SensorsOperator stores.
        /// </summary>
        public IEnumerable<SensorOperator> SensorOperatorList
        {
            get
            {
               yield return new SensorOperator { Name = IoC.Language.Text(SensorsFormText.AndId), Value = 0 };
                yield return new SensorOperator { Name = IoC.Language.Text(SensorsFormText.OrId), Value = 1 };
            }
        }

        public Visibility EditElementsVisibility
        {
            get
            {
                // Hidden rather than Collapsed, so the blank row keeps its layout space.
                // CreateNewItem raises a change for this property when the row becomes real.
                return _template != null ? Visibility.Visible : Visibility.Hidden;
            }
        }
        public string SensorName
        {
            get
            {
                // A stored name of "-" is shown as empty, so the indexer's mandatory-name check
                // also fires for it.
                if (_template?.DisplayName == "-" )
                    return "";
                return _template?.DisplayName;
            }
            set
            {
                // Typing a name into the blank row turns it into a real entry before the value is
                // stored.
                if (_template == null)
                {
                    CreateNewItem();
                }

                if (_template != null)
                {
                    // Only leading whitespace is removed, so "  Pump " is stored as "Pump ".
                    _template.DisplayName = value.TrimStart();
                }

                // Whether the name is empty decides the parent's EnabledOK, so the parent
                // re-evaluates it after each edit.
                _parentVm.Refresh();
            }
        }

        public int SensorsOperator
        {
            get
            {
                // The blank row reports 0, the first entry of SensorOperatorList.
                return _template?.SensorsOperator ?? 0;
            }
            set
            {
                if (_template == null)
                {
                    CreateNewItem();
                }

                // No change notification is raised here. When the row was blank, CreateNewItem has
                // already called Refresh.
                _template.SensorsOperator = value;
            }
        }
        public string SensorTag
        {
            get
            {
                // As with the name, a stored "-" is shown as empty.
                if (_template?.SensorTag == "-")
                    return "";
                return _template?.SensorTag;
            }
            set
            {
                // Unlike the name and operator, a tag typed into the blank row is dropped and no
                // item is created.
                if (_template == null)
                {
                    return;
                }
                _template.SensorTag = value;
                RaisePropertyChanged(nameof(SensorTag));
            }
        }

        public bool? SensorHandValue
        {
            get
            {
                // Reading the value writes false into the model when its stored value is null, so
                // the first read normalises the model. The blank row reports false.
                var res = _template != null
                    ? (_template.SensorHandValue ?? (_template.SensorHandValue = false))
                    : false;
                return res;
            }
            set
            {
                // A null input, the third state of a three-state check box, is ignored and the
                // stored value is kept.
                if (_template == null || !value.HasValue)
                {
                    return;
                }
                _template.SensorHandValue = (bool?)value.Value;
                RaisePropertyChanged(nameof(SensorHandValue));
            }
        }

        /// <summary>
        /// The view is rebuilt on every read. With an empty search it wraps the live _sensorValues,
        /// so later adds and removes show. With search text it wraps a snapshot of real rows whose
        /// TagName contains the text, ignoring case; "pt" matches "PT-101". Blank rows are left out
        /// of that snapshot.
        /// </summary>
        public ReadOnlyObservableCollection<SensorValuesVM> SensorValues
        {
            get
            {
                var filtered = new SmartCollection<SensorValuesVM>();

                if (!string.IsNullOrEmpty(_parentVm.SearchBox))
                {
                    filtered.AddRange(_sensorValues.Where(c => c.SensorValueData != null
                                                        && c.TagName.ToUpper()
                                                            .Contains(_parentVm.SearchBox.ToUpper())));
                }

                var querry = string.IsNullOrEmpty(_parentVm.SearchBox)
                    ? _sensorValues
                    : filtered;

                return new ReadOnlyObservableCollection<SensorValuesVM>(querry);
            }
        }

        #endregion Public properties

        #region IDataErrorInfo Members

        public string this[string columnName]
        {
            get
            {
                var result = string.Empty;
                // Only SensorName is validated, and only on real rows, so the blank row never
                // shows an error.
                if (columnName == "SensorName" && _template != null && string.IsNullOrEmpty(SensorName))
                {
                    result = IoC.Language.Text(SensorsFormText.EventNameIsMandatoryId);
                }

                return result;
            }
        }

        /// <exclude />
        public string Error
        {
            get
            {
                // Null reports no object-level error.
                return null;
            }
        }


        #endregion IDataErrorInfo Members

        #region Private methods

        /// <summary>
        /// Rebuilds the value rows from the service templates that have this template's Id. Each
        /// row receives the result of Copy() rather than the service's own item, and a blank row is
        /// always appended, even when _template is null.
        /// </summary>
        private void PopulateSensors()
        {
            // initializing values
            _sensorValues.Clear();
            if (_template != null)
            {
                _sensorValues.AddRange(SensorsService.Default.SensorsTemplates.Where(c => c.Id == _template.Id)
                    .SelectMany(c => c.SensorsValueTemplates)
                    .Select(v => new SensorValuesVM(v.Copy(), this)));
            }
            CreateNewSensorValue();
        }

        private void CreateNewSensorValue(Common.Services.Visual_Objects.Node.Precaution_Sensors.SensorsModel sensorsModel = null)
        {
            var sensorVM = new SensorValuesVM(null, this);
            // When this blank row becomes real, another blank row is added, so one empty row
            // always stays at the end.
            sensorVM.NewItemWasCreated += (o, e) => CreateNewSensorValue();
            _sensorValues.Add(sensorVM);
        }

        private void CreateNewItem()
        {
            // The order matters: the model must exist before visibility and the name and operator
            // are re-raised. The event fires last, so the parent appends its next blank row only
            // after this row is real.
            _template = new Common.Services.Visual_Objects.Node.Precaution_Sensors.SensorsModel();
            RaisePropertyChanged(nameof(EditElementsVisibility));
            Refresh();
            NewItemWasCreated?.Invoke(this, EventArgs.Empty);
        }
        private void Delete()
        {
            if (_template == null)
            {
                return;
            }
            // The parent asks for confirmation and removes this row.
            _parentVm.RemoveSensor(this);
        }

        /// <summary>
        /// Asks for confirmation only when the row has a tag or a value, so a blank row is removed
        /// silently. For the tag "T1" the prompt is the localized text followed by " 'T1'?". The
        /// value template is removed from the service straight away, before the row leaves the
        /// local list.
        /// </summary>
        public void RemoveSensorValue(SensorValuesVM sensorValue)
        {
            if (sensorValue == null)
            {
                throw new ArgumentNullException(nameof(sensorValue));
            }

            if (!string.IsNullOrWhiteSpace(sensorValue.TagName) ||
                !string.IsNullOrWhiteSpace(sensorValue.SensorValue))
            {
                var st = string.IsNullOrWhiteSpace(sensorValue.TagName) ? "" : " '" + sensorValue.TagName + "'";
                var notify = IoC.Language.Text(SensorsFormText.ConfirmationDeleteSensorId) + st + "?";
                if (IoC.MessageBox.ShowAskMessage(notify, false) != MessageBoxResult.Yes)
                {
                    return;
                }
            }
            SensorsService.Default.RemoveSensorValueTemplate(Sensor.Id, sensorValue.SensorValueData.Id);

            if (_sensorValues.Contains(sensorValue))
            {
                _sensorValues.Remove(sensorValue);
            }
        }

        /// <summary>
        /// Raises changes only for SensorName and SensorsOperator. The constructor and
        /// CreateNewItem call it.
        /// </summary>
        internal void Refresh()
        {
            RaisePropertyChanged(nameof(SensorName));
            RaisePropertyChanged(nameof(SensorsOperator));
        }
        
        /// <summary>
        /// Required. It supplies the search text, Refresh and RemoveSensor.
        /// </summary>
        private readonly SensorsFormVM _parentVm;
        private RelayCommand _deleteCommand;

        /// <summary>
        /// Backing store for SensorValues, blank row included.
        /// </summary>
        private readonly SmartCollection<SensorValuesVM> _sensorValues = new SmartCollection<SensorValuesVM>();

        /// <summary>
        /// Passing null for sensors builds the blank row. Values are populated before Refresh
        /// raises the name and operator.
        /// </summary>
        public SensorVM(Common.Services.Visual_Objects.Node.Precaution_Sensors.SensorsModel sensors,
            SensorsFormVM parentVm)
        {
            _template = sensors;
            this._parentVm = parentVm ?? throw new ArgumentNullException(nameof(parentVm));

            PopulateSensors();
            Refresh();
        }
        #endregion Private methods
    }
}
