/*
 * Keeps the editable list of sensor templates loaded from SensorsService, ending with one blank
 * SensorVM. SaveSensors replaces the service's contents with the real rows and their value rows.
 * It then pushes the new definitions, matched by Id, into the precautions of scene nodes of
 * Position.CodeValue. SearchBox filters the Sensors view, and EnabledOK allows OK only when every
 * real row has a name. SensorVM rows call back into Refresh and RemoveSensor.
 */
namespace BRASAREX.EmergencyPlan.UI.Forms.SensorsData
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;

    using BRASAREX.WelmeRen.Common;
    using BRASAREX.EmergencyPlan;
    using BRASAREX.EmergencyPlan.UI.Accidents.Services.Precaution_Sensors;
    using Common = BRASAREX.WelmeRen.Common;

    public class SensorsFormVM : ViewModelBase
    {
        /// <summary>
        /// Holds the search text, trimmed; it stays null until first set.
        /// </summary>
        private string _searchBoxValue;
        private RelayCommand _createNewSensorsCommand;
        private RelayCommand _saveCommand;
        public ICommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(args => SaveSensors())); }
        }
        public readonly Guid SensorsDictionaryId = new Guid("cf9dc831-07c6-4250-a2e2-aa43d361c3c9");

        /// <summary>
        /// All rows, including the blank trailing one.
        /// </summary>
        private readonly SmartCollection<SensorVM> _sensors = new SmartCollection<SensorVM>();

        public ICommand CreateNewSensorsCommand
        {
            get
            {
                return _createNewSensorsCommand ?? (_createNewSensorsCommand = new RelayCommand(args => CreateNewSensor()));
            }
        }
        public string SearchBox
        {
            get
            {
                return _searchBoxValue;
            }
            set
            {
                // Only Sensors is re-raised, so the filtered view is rebuilt.
                _searchBoxValue = value.Trim();
                RaisePropertyChanged(nameof(Sensors));
            }
        }

        public SensorsFormVM()
        {
            PopulateSensors();
        }

        public bool EnabledOK
        {
            // Blank rows pass. A real row whose name is empty or "-" fails, because SensorName
            // shows "-" as empty.
            get { return _sensors.All(rp => rp.Sensor == null || !string.IsNullOrEmpty(rp.SensorName)); }
        }

        public ReadOnlyObservableCollection<SensorVM> Sensors
        {
            get
            {
                // As in SensorVM.SensorValues: an empty search wraps the live list, and search
                // text gives a snapshot of real rows whose name contains it, ignoring case.
                var filtered = new SmartCollection<SensorVM>();

                if (!string.IsNullOrEmpty(_searchBoxValue))
                {
                    filtered.AddRange(_sensors.Where(c => c.Sensor != null
                                                        && c.SensorName.ToUpper()
                                                            .Contains(_searchBoxValue.ToUpper())));
                }

                var querry = string.IsNullOrEmpty(_searchBoxValue)
                    ? _sensors
                    : filtered;

                return new ReadOnlyObservableCollection<SensorVM>(querry);
            }
        }

        #region Private methods
        /// <summary>
        /// Templates are listed by DisplayName. Each one is rebuilt into a new SensorsModel holding
        /// Copy() results of its value templates, so edits change that model rather than the
        /// service's object. A blank row is appended last.
        /// </summary>
        private void PopulateSensors()
        {
            // initializing values
            _sensors.Clear();
            foreach (var sensorsModel in SensorsService.Default.SensorsTemplates.OrderBy(v => v.DisplayName))
            {
                var sV = new List<SensorValues>();
                foreach(var v in sensorsModel.SensorsValueTemplates)
                {
                    sV.Add(v.Copy());
                }

                var s = new Common.Services.Visual_Objects.Node.Precaution_Sensors.SensorsModel
                {
                    Id = sensorsModel.Id,
                    DisplayName = sensorsModel.DisplayName,
                    SensorsOperator =  sensorsModel.SensorsOperator,
                    SensorTag = sensorsModel.SensorTag,
                    SensorValue = sensorsModel.SensorValue,
                    SensorHandValue = sensorsModel.SensorHandValue,
                    SensorsValueTemplates = sV
                };
                _sensors.Add(new SensorVM(s, this));
            }
            CreateNewSensor();
        }

        private void CreateNewSensor(Common.Services.Visual_Objects.Node.Precaution_Sensors.SensorsModel sensorsModel = null)
        {
            var sensorVM = new SensorVM(null, this);
            // Each blank row subscribes, so making it real appends the next blank row.
            sensorVM.NewItemWasCreated += (o, e) => CreateNewSensor();
            _sensors.Add(sensorVM);
        }

        /// <summary>
        /// Unlike RemoveSensorValue, this always asks for confirmation. On Yes the template leaves
        /// the service at once, and Refresh re-evaluates EnabledOK. It is reached from
        /// SensorVM.Delete, which skips blank rows, so Sensor is set.
        /// </summary>
        public void RemoveSensor(SensorVM sensor)
        {
            if (sensor == null)
            {
                throw new ArgumentNullException(nameof(sensor));
            }

            var s = string.IsNullOrWhiteSpace(sensor.SensorName) ? "" : " '" + sensor.SensorName + "'";
            var notify = IoC.Language.Text(SensorsFormText.ConfirmationDeleteId) + s + "?";

            if (IoC.MessageBox.ShowAskMessage(notify, false) != MessageBoxResult.Yes)
            {
                return;
            }

            SensorsService.Default.RemoveSensorTemplate(sensor.Sensor.Id);

            if (_sensors.Contains(sensor))
            {
                _sensors.Remove(sensor);
            }

            Refresh();
        }

        public void Refresh()
        {
            RaisePropertyChanged(nameof(EnabledOK));
        }
        public void SaveSensors()
        {
            // The service is cleared and then refilled from the current rows, so templates deleted
            // in the form are gone after saving. Blank rows and blank value rows (SensorValueData
            // null) are skipped.
            SensorsService.Default.ClearAll();
            foreach(var s in _sensors)
            {
                if (s.Sensor != null)
                {
                    var sV = new List<SensorValues>();
                    foreach(var v in s.SensorValues)
                    {
                        if (v.SensorValueData != null)
                        {
                            sV.Add(v.SensorValueData.Copy());
                        }
                    }
                    SensorsService.Default.AddSensor(new Common.Services.Visual_Objects.Node.Precaution_Sensors.SensorsModel
                    {
                        Id = s.Sensor.Id,
                        DisplayName = s.Sensor.DisplayName,
                        SensorsOperator = s.Sensor.SensorsOperator,
                        SensorTag = s.Sensor.SensorTag,
                        SensorHandValue = s.Sensor.SensorHandValue,
                        SensorValue = s.Sensor.SensorValue,
                        SensorsValueTemplates = sV
                    });
                      
                } 
            }

            SensorsService.Default.RemoveEmpty();

            var tapNodes = IoC.Scene.Nodes(Position.CodeValue);
            // Template Ids must be unique here, because ToDictionary throws on a duplicate key.
            var sensors = SensorsService.Default.SensorsTemplates.ToDictionary(c => c.Id, c => c);

            foreach (var tapNode in tapNodes)
            {
                var precautions = tapNode.GetPrecautions();
                if (precautions.Count == 0)
                {
                    continue;
                }

                foreach (var precaution in precautions)
                {
                    // An index loop lets each element be replaced in place. Sensors whose Id is no
                    // longer in the service are left as they are.
                    for (int i = 0; i < precaution.Sensors.Count; i++)
                    {
                        var id = precaution.Sensors[i].Id;
                        if (!sensors.ContainsKey(id))
                        {
                            continue;
                        }

                        // replace element in collection
                        var s = sensors[id];
                        var v = new List<SensorValues>();
                        foreach(var vv in sensors[id].SensorsValueTemplates)
                        {
                            v.Add(vv.Copy());
                        }

                        // Each precaution sensor gets its own list of copied value templates built
                        // from the saved template.
                        precaution.Sensors[i] = new Common.Sensors
                        {
                            Id = s.Id,
                            DisplayName = s.DisplayName,
                            SensorsOperator = s.SensorsOperator,
                            SensorTag = s.SensorTag,
                            SensorHandValue = s.SensorHandValue,
                            SensorValue = s.SensorValue,
                            SensorValues = v
                        };
                    }
                }
                // The edited list is assigned back to the node's Precautions.
                tapNode.Precautions = precautions;
            }
        }
        #endregion Private methods
    }
}
