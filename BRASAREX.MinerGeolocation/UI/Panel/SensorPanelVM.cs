/*
 * Drives the positioning journal panel. Turning UpdatingIsTurnedOn on checks the connection,
 * enables scene display modes and starts a chain of background tasks. Each task posts a reload of
 * sensors and journal to the UI thread, sleeps for the refresh interval and starts the next task
 * while updating stays on and the load did not fail. Loaded rows are kept newest first in
 * _unfilteredEntries, and _entries shows those passing the sensor and name filter while
 * _filterIsApplied is set. Selecting a linked scene item applies a sensor filter.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;
using BRASAREX.MinerGeolocation.Data_Provider;
using BRASAREX.MinerGeolocation;

namespace BRASAREX.MinerGeolocation.UI.Panel
{
    class SensorPanelVM  : ViewModelBase
    {
        /// <summary>
        /// Rows shown in the panel: all loaded rows, or only those EntryIsFiltered keeps while a
        /// filter is applied.
        /// </summary>
        private readonly SmartCollection<PositioningSystemJournalEntry> _entries = new SmartCollection<PositioningSystemJournalEntry>();
        /// <summary>
        /// Every row of the last load, newest first; Filter and ClearFilter rebuild _entries from
        /// it without querying again.
        /// </summary>
        private readonly List<PositioningSystemJournalEntry> _unfilteredEntries = new List<PositioningSystemJournalEntry>();
        /// <summary>
        /// Filter choices headed by a placeholder with a null SensorId; an empty list makes
        /// PopulateSensors reload it.
        /// </summary>
        private readonly SmartCollection<SensorEntry> _sensors = new SmartCollection<SensorEntry>();

        private PositioningSystemJournalEntry _selectedEntry;
        /// <summary>
        /// Chooses between the current-positions query (true) and the recent-days journal (false),
        /// read at each reload.
        /// </summary>
        private bool _readCurrentEntriesOnly = true;

        private bool _updatingIsTurnedOn = false;
        private SensorEntry _selectedSensor = null;
        private string _objectNameFilter = string.Empty;

        /// <summary>
        /// Set by Filter and cleared by ClearFilter; while false, EntryIsFiltered lets every row
        /// through whatever the filter inputs hold.
        /// </summary>
        private bool _filterIsApplied = false;

        private RelayCommand _goToSelectedSensorCommand;
        private RelayCommand _filterCommand;
        private RelayCommand _clearFilterCommand;

        public SensorPanelVM()
        {
            IScene scene = IoC.Scene;
            // Only a LastSelected item with code 70 whose positioning_system_sensor_id matches a
            // loaded sensor goes on. Since _sensors is filled only by a reload, nothing happens
            // until one has run.
            scene.SelectionChanged += (o, e) => 
                                          {
                                              IVisualObject selectedObject = scene.LastSelected;
                                              // Если не выбран объект
                                              if (selectedObject == null)
                                                  return;
                                              // Если выбранный объект не обращаемый
                                              if (!(selectedObject is IRibItem))
                                                  return;
                                              IRibItem selectedRibItem = (IRibItem) selectedObject;
                                              // Если выбранный объект не датчик наклона
                                              if (selectedRibItem.ItemCode != 70)
                                                  return;
                                              // Если выбранный объект не привязан к датчику системы позиционирования
                                              string sensorId = selectedRibItem.CustomFields["positioning_system_sensor_id"];
                                              if (string.IsNullOrEmpty(sensorId))
                                                  return;
                                              // Если не удалось определить датчик
                                              SensorEntry sensorEntry = _sensors.FirstOrDefault(s => s.SensorId == sensorId);
                                              if (sensorEntry == null)
                                                  return;

                                              // Clearing first drops any name filter and resets
                                              // _filterIsApplied, so Filter below does not return
                                              // early and the rows end up filtered by this sensor
                                              // alone.
                                              ClearFilter();
                                              SelectedSensor = sensorEntry;
                                              Filter();
                                          };
        }

        public ICommand GoToSelectedSensorCommand
        {
            get
            {
                // Created on first access; the handler re-evaluates CanExecute whenever
                // SelectedEntry changes, since the command needs a selected row.
                if (_goToSelectedSensorCommand == null)
                {
                    _goToSelectedSensorCommand = new RelayCommand(
                        args => SelectedEntry != null, 
                        args => GoToSelectedSensor());

                    PropertyChanged += (o, e) =>
                    {
                        if (e.PropertyName == "SelectedEntry")
                            _goToSelectedSensorCommand.RefreshCanExecute();
                    };
                }

                return _goToSelectedSensorCommand;
            }
        }

        public ICommand FilterCommand
        {
            get
            {
                // CanExecute follows FilterCanBeApplied, so it is refreshed when either filter
                // input changes.
                if (_filterCommand == null)
                {
                    _filterCommand = new RelayCommand(
                        args => FilterCanBeApplied,
                        args => Filter());

                    PropertyChanged += (o, e) =>
                    {
                        switch (e.PropertyName)
                        {
                            case "SelectedSensor":
                            case "ObjectNameFilter":
                                _filterCommand.RefreshCanExecute();
                                break;
                        }
                    };
                }

                return _filterCommand;
            }
        }

        public ICommand ClearFilterCommand
        {
            get
            {
                if (_clearFilterCommand == null)
                {
                    _clearFilterCommand = new RelayCommand(args => ClearFilter());

                    PropertyChanged += (o, e) =>
                    {
                        switch (e.PropertyName)
                        {
                            case "SelectedSensor":
                            case "ObjectNameFilter":
                                _clearFilterCommand.RefreshCanExecute();
                                break;
                        }
                    };
                }

                return _clearFilterCommand;
            }
        }

        /// <summary>
        /// Turns updating off and returns false when the connection string is missing (with a
        /// message box) or Utils.TestConnection fails. It runs inside the UpdatingIsTurnedOn setter
        /// after the flag became true, so the nested assignment passes that setter's equality
        /// check, clears the flag and disables the positioning display mode.
        /// </summary>
        private bool CheckConnection()
        {
            bool showError = false;

            if (string.IsNullOrEmpty(PositioningSystemOptions.Default.ConnectionString))
            {
                MessageBox.Show("Не задана строка подключения к СУБД",
                                "Ошибка подключения к БД системы позиционирования",
                                MessageBoxButton.OK,
                                MessageBoxImage.Error);
                showError = true;
            }

            if (!showError)
            {
                if (!Utils.TestConnection())
                {
                    showError = true;
                }
            }

            if (showError)
            {
                UpdatingIsTurnedOn = false;
                RaisePropertyChanged("UpdatingIsTurnedOn");
                return false;
            }
            return true;
        }

        public bool UpdatingIsTurnedOn
        {
            get
            {
                return _updatingIsTurnedOn;
            }
            set
            {
                if (_updatingIsTurnedOn == value)
                    return;

                _updatingIsTurnedOn = value;
                RaisePropertyChanged("UpdatingIsTurnedOn");
                RaisePropertyChanged("UpdatingButtonIcon");

                if (_updatingIsTurnedOn)
                {
                    // Emptying the sensors makes the first reload fetch them again, since
                    // PopulateSensors skips a non-empty list.
                    _sensors.Clear();
                    // Проверка подключения к СУБД сис-мы позиционирования
                    if (!CheckConnection())
                        return;
                    // Включение режима отображения датчиков наклона и режима отображения системы позиционирования
                    IoC.Scene.EnableDisplayMode(Scene.Display_Modes.SensorDisplayMode.ModeId);
                    IoC.Scene.EnableDisplayMode(Scene.Display_Modes.PositioningDisplayMode.ModeId);
                    // Запуск обновления данных о последних точках маршрута
                    new Task(UpdateEntriesAfterSomeTime).Start();
                }
                else
                {
                    // Only the positioning mode is turned off; the sensor display mode enabled on
                    // start stays on. A running task chain stops at its next check of the flag.
                    IoC.Scene.DisableDisplayMode(Scene.Display_Modes.PositioningDisplayMode.ModeId);
                }
            }
        }

        public string UpdatingButtonIcon
        {
            get
            {
                return _updatingIsTurnedOn ? "pack://application:,,,/BRASAREX;component/Images/power_off.png" 
                                             : "pack://application:,,,/BRASAREX;component/Images/power_on.png";
            }
        }

        public ReadOnlyObservableCollection<SensorEntry> Sensors
        {
            // Each read wraps the same _sensors in a new read-only view, so later changes to
            // _sensors show through it.
            get { return new ReadOnlyObservableCollection<SensorEntry>(_sensors); }
        }

        public SensorEntry SelectedSensor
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

                // Очищение фильтра, если выбранное значение стало невалидным
                if (_filterIsApplied && !FilterCanBeApplied)
                {
                    ClearFilter();
                }

                // Choosing the placeholder, whose SensorId is null, resets the selection to null;
                // the reset is queued on the dispatcher so it runs after this set has returned.
                if (_selectedSensor != null && _selectedSensor.SensorId == null)
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(() => { SelectedSensor = null; }));
                }
            }
        }

        public string ObjectNameFilter
        {
            get
            {
                return _objectNameFilter;
            }
            set
            {
                if (_objectNameFilter == value)
                    return;
                _objectNameFilter = value;
                RaisePropertyChanged("ObjectNameFilter");

                // Очищение фильтра, если выбранное значение стало невалидным
                if (_filterIsApplied && !FilterCanBeApplied)
                {
                    ClearFilter();
                }
            }
        }

        public ReadOnlyObservableCollection<PositioningSystemJournalEntry> Entries
        {
            // A new wrapper on every read, which is why PopulateFilteredEntries raises a change
            // for Entries after refilling.
            get { return new ReadOnlyObservableCollection<PositioningSystemJournalEntry>(_entries); }
        }

        public PositioningSystemJournalEntry SelectedEntry
        {
            get
            {
                return _selectedEntry;
            }
            set
            {
                if (_selectedEntry != value)
                {
                    _selectedEntry = value;
                    RaisePropertyChanged("SelectedEntry");
                }
            }
        }

        public bool ReadCurrentEntriesOnly
        {
            get 
            {
                return _readCurrentEntriesOnly;   
            }
            set 
            {
                if (_readCurrentEntriesOnly != value)
                {
                    _readCurrentEntriesOnly = value;
                    RaisePropertyChanged("ReadCurrentEntriesOnly");
                }
            }
        }

        /// <summary>
        /// Runs on a pool thread. The reload is posted to the UI thread, where it changes the
        /// observable collections and may show a message box; this thread only waits and schedules
        /// the next run.
        /// </summary>
        private void UpdateEntriesAfterSomeTime()
        {
            bool updateWasSuccessful = true;
            Application.Current.Dispatcher.BeginInvoke((Action)
                                                     (() =>
                                                          {
                                                              try
                                                              {
                                                                  PopulateSensors();
                                                                  PopulateEntries();
                                                                  updateWasSuccessful = true;
                                                              }
                                                              catch (ArgumentException e)
                                                              {
                                                                  MessageBox.Show(e.Message,
                                                                                  "Ошибка подключения к БД системы позиционирования",
                                                                                  MessageBoxButton.OK,
                                                                                  MessageBoxImage.Error);
                                                                  // A failure turns updating off and sets the captured
                                                                  // flag false, so the check after the sleep starts no
                                                                  // further task.
                                                                  updateWasSuccessful = false;
                                                                  UpdatingIsTurnedOn = false;
                                                              }
                                                              catch (System.Data.Odbc.OdbcException e)
                                                              {
                                                                  MessageBox.Show(e.Message,
                                                                                  "Ошибка подключения к БД системы позиционирования",
                                                                                  MessageBoxButton.OK,
                                                                                  MessageBoxImage.Error);
                                                                  updateWasSuccessful = false;
                                                                  UpdatingIsTurnedOn = false;
                                                              }
                                                          }));
            // Waits RefreshInterval seconds, cast to int before multiplying, so 5 gives a 5000 ms
            // pause.
            Thread.Sleep((int)PositioningSystemOptions.Default.RefreshInterval * 1000);
            // Each cycle starts a fresh task instead of looping; the chain ends once updating is
            // off or the flag captured above was set false.
            if (UpdatingIsTurnedOn && updateWasSuccessful)
            {
                new Task(UpdateEntriesAfterSomeTime).Start();
            }
        }

        /// <summary>
        /// Заполнение списка датчиков
        /// </summary>
        private void PopulateSensors()
        {
            // The sensor list is loaded once per enabling of updating; later reloads keep it.
            if (_sensors.Count > 0)
                return;
            SensorEntry oldSelectedSensor = SelectedSensor;
            _sensors.Clear();
            // Placeholder with a null SensorId at the top; picking it clears the selection through
            // the SelectedSensor setter.
            _sensors.Add(new SensorEntry() { SensorId = null, SensorName = "<<Очистить поле>>" });
            _sensors.AddRange(DataProvider.Default
                                                  .SensorEntries()
                                                  .OrderBy(s => s.SensorName));
            // Reloaded sensors are new objects, so the selection is found again by SensorId; no
            // match leaves SelectedSensor null.
            if (oldSelectedSensor != null)
            {
                SelectedSensor = _sensors.FirstOrDefault(s => s.SensorId == oldSelectedSensor.SensorId);
            }
        }

        private void PopulateEntries()
        {
            var entries = ReadCurrentEntriesOnly ? DataProvider.Default.CurrentJournalEntries()
                            : DataProvider.Default.JournalEntriesForToday();
                            
            _unfilteredEntries.Clear();
            // Sorted newest first by Date, so the panel and the fallback selection start with the
            // latest row.
            _unfilteredEntries.AddRange(entries.OrderByDescending(e => e.Date)); 
            PopulateFilteredEntries(_unfilteredEntries.Where(e => !EntryIsFiltered(e)));
        }

        private void PopulateFilteredEntries(IEnumerable<PositioningSystemJournalEntry> entries)
        {
            // Rows after a reload are new objects, so the previous selection is found again by
            // equal Date, SensorId and ObjectName. If nothing matches or nothing was selected, the
            // first row is chosen, or null when the list is empty.
            PositioningSystemJournalEntry oldSelectedEntry = SelectedEntry;
            _entries.Clear();
            _entries.AddRange(entries.Where(e => !EntryIsFiltered(e)));
            if (oldSelectedEntry != null)
            {
                SelectedEntry = _entries.FirstOrDefault(
                                                        e => (e.Date == oldSelectedEntry.Date)
                                                             && (e.SensorId == oldSelectedEntry.SensorId)
                                                             && e.ObjectName == oldSelectedEntry.ObjectName);
            }
            if (SelectedEntry == null)
            {
                SelectedEntry = _entries.FirstOrDefault();
            }
            RaisePropertyChanged("Entries");
        }

        private void GoToSelectedSensor()
        {
            if (SelectedEntry == null)
                return;
            // Выбираются все объекты датчиков наклона и происходит поиск такого датчика наклона, у которого в атрибутах "positioning_system_sensor_id" значение = SelectedEntry.SensorId
            // Если найден подходящий датчик, камера переносится в его координаты
            IScene scene = IoC.Scene;
            IRibItem sensor = scene.RibItems(70).FirstOrDefault(s => s.CustomFields["positioning_system_sensor_id"] == SelectedEntry.SensorId);
            if (sensor != null)
            {
                scene.MoveToLocation(sensor.Location);
            }
        }

        /// <summary>
        /// Returns true for rows to hide. With a filter applied, a row must match the selected
        /// sensor id when one is chosen and contain the name text ignoring case when it is set,
        /// e.g. text 'ab' keeps 'XAbc'; both conditions apply together.
        /// </summary>
        private bool EntryIsFiltered(PositioningSystemJournalEntry entry)
        {
            if (!_filterIsApplied)
                return false;
            if (SelectedSensor != null && entry.SensorId != SelectedSensor.SensorId)
                return true;
            if (!string.IsNullOrEmpty(ObjectNameFilter) && !entry.ObjectName.ToLower().Contains(ObjectNameFilter.ToLower()))
                return true;
            return false;
        }

        /// <summary>
        /// A filter needs at least one input: a chosen sensor or non-empty name text.
        /// </summary>
        private bool FilterCanBeApplied
        {
            get
            {
                return (SelectedSensor != null || !string.IsNullOrEmpty(ObjectNameFilter));
            }
        }

        public Visibility FilterButtonVisibility
        {
            get
            {
                return _filterIsApplied ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        public Visibility ClearFilterButtonVisibility
        {
            get
            {
                return _filterIsApplied ? Visibility.Visible : Visibility.Collapsed;
            }
        }
          
        private void Filter()
        {
            // Calling Filter while a filter is already applied does nothing; inputs changed
            // meanwhile take effect at the next reload. The flag is set before rebuilding because
            // EntryIsFiltered passes everything while it is false.
            if (!FilterCanBeApplied)
                return;
            if (_filterIsApplied)
                return;
            _filterIsApplied = true;
            PopulateFilteredEntries(_unfilteredEntries.Where(e => !EntryIsFiltered(e)));
            RaisePropertyChanged("FilterButtonVisibility");
            RaisePropertyChanged("ClearFilterButtonVisibility");
        }

        private void ClearFilter()
        {
            // The flag is cleared first, so resetting SelectedSensor and ObjectNameFilter below
            // does not make their setters call back into ClearFilter.
            _filterIsApplied = false;
            PopulateFilteredEntries(_unfilteredEntries);
            // Очистка поля фильтра
            SelectedSensor = null;
            ObjectNameFilter = string.Empty;
            RaisePropertyChanged("FilterButtonVisibility");
            RaisePropertyChanged("ClearFilterButtonVisibility");
        }
    }
}
