/*
 * Drives a WPF panel that lists positioning-system journal entries and sensors, lets the user
 * filter entries by sensor or by a substring of the object name, and links the list to the scene.
 * Turning UpdatingIsTurnedOn on starts a chain of background tasks. Every RefreshInterval seconds,
 * each task posts work to the UI dispatcher that loads sensors (once per activation) and then
 * entries from DataProvider. Loaded entries are kept in _unfilteredEntries, newest first, and
 * _entries holds the ones that pass EntryIsFiltered while a filter is applied. Selecting a sensor
 * item in the scene re-applies the filter for that sensor, and GoToSelectedSensorCommand moves the
 * scene to the sensor of the selected entry.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Odbc;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.MinerGeolocation
{
    internal class SensorPanelVM: ViewModelBase
    {
        /// <summary>
        /// Scene rib items with this item code are treated as sensors, and their
        /// "positioning_system_sensor_id" custom field is compared with SensorEntry.SensorId.
        /// </summary>
        private const int SensorRibItemCode = 70;

        private PositioningSystemJournalEntry _selectedEntry;
        private bool _updatingIsTurnedOn;
        private bool _readCurrentEntriesOnly = true;
        /// <summary>
        /// Bound list of entries shown to the user, always a subset of _unfilteredEntries in the
        /// same newest-first order.
        /// </summary>
        private readonly SmartCollection<PositioningSystemJournalEntry> _entries = new SmartCollection<PositioningSystemJournalEntry>();
        /// <summary>
        /// Every entry from the last load, sorted by Date descending; filtering and clearing
        /// rebuild _entries from this list without querying the data provider again.
        /// </summary>
        private readonly List<PositioningSystemJournalEntry> _unfilteredEntries = new List<PositioningSystemJournalEntry>(); 
        private readonly SmartCollection<SensorEntry> _sensors = new SmartCollection<SensorEntry>();
        private SensorEntry _selectedSensor;
        /// <summary>
        /// True between Filter and ClearFilter; while false, EntryIsFiltered lets every entry
        /// through whatever the sensor and name fields hold.
        /// </summary>
        private bool _filterIsApplied;
        private string _objectNameFilter = string.Empty;
        private RelayCommand _goToSelectedSensorCommand;
        private RelayCommand _filterCommand;
        private RelayCommand _clearFilterCommand;

        public SensorPanelVM()
        {
            var scene = IoC.Scene;
            // Reacts only when the last selected scene object is a sensor rib item whose sensor id
            // matches a loaded sensor; any other selection leaves the panel as it is.
            scene.SelectionChanged += (o, e) =>
                                          {
                                              var selected = scene.LastSelected;
                                              if (!(selected is IRibItem))
                                                  return;

                                              var itemRib = (IRibItem)selected;
                                              if (itemRib.ItemCode != SensorRibItemCode)
                                                  return;

                                              var sensorId = itemRib.CustomFields["positioning_system_sensor_id"];
                                              if (string.IsNullOrEmpty(sensorId))
                                                  return;
                                              var sensor = _sensors.FirstOrDefault(s => s.SensorId == sensorId);
                                              if (sensor == null)
                                                  return;

                                              // ClearFilter must run first because Filter returns
                                              // early while a filter is applied, and ClearFilter
                                              // resets SelectedSensor, so the sensor is assigned
                                              // only after the reset.
                                              ClearFilter();
                                              SelectedSensor = sensor;
                                              Filter();
                                          };
        }

        public ICommand GoToSelectedSensorCommand
        {
            get
            {
                if(_goToSelectedSensorCommand == null)
                {
                    _goToSelectedSensorCommand = new RelayCommand(
                        (args) => SelectedEntry != null,
                        (args) => GoToSelectedSensor()
                    );
                    // Created only once because of the null check, so the handler is subscribed a
                    // single time and re-evaluates CanExecute whenever the selected entry changes.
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
                if(_filterCommand == null)
                {
                    _filterCommand = new RelayCommand(
                        (args) => FilterCanBeApplied,
                        (args) => Filter()
                    );
                    // Filter is enabled only when FilterCanBeApplied, so CanExecute is refreshed
                    // whenever either of its inputs changes.
                    PropertyChanged += (o, e) => 
                                           {
                                               switch (e.PropertyName)
                                               {
                                                   case "SelectedSensor":
                                                       _filterCommand.RefreshCanExecute();
                                                       break;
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
                if(_clearFilterCommand == null)
                {
                    // No CanExecute predicate is given, so this command is always executable;
                    // visibility is instead driven by ClearFilterButtonVisibility.
                    _clearFilterCommand = new RelayCommand(
                        (args) => ClearFilter()
                    );
                    PropertyChanged += (o, e) =>
                                           {
                                               switch (e.PropertyName)
                                               {
                                                   case "SelectedSensor":
                                                       _clearFilterCommand.RefreshCanExecute();
                                                       break;
                                                   case "ObjectNameFilter":
                                                       _clearFilterCommand.RefreshCanExecute();
                                                       break;
                                               }
                                           };
                }
                return _clearFilterCommand;
            }
        }

        public bool UpdatingIsTurnedOn
        {
            get { return _updatingIsTurnedOn; }
            set {
                if(_updatingIsTurnedOn == value)
                    return;
                _updatingIsTurnedOn = value;
                RaisePropertyChanged("UpdatingIsTurnedOn");
                RaisePropertyChanged("UpdatingButtonIcon");

                if(_updatingIsTurnedOn)
                {
                    // Emptying the sensor list makes the next PopulateSensors call reload it, so
                    // each activation fetches sensors fresh.
                    _sensors.Clear();
                    IoC.Scene.EnableDisplayMode(SensorDisplayMode.ModeId);
                    IoC.Scene.EnableDisplayMode(PositioningDisplayMode.ModeId);
                    // The task sleeps between refreshes and schedules its successor itself, so
                    // only this first task is started here.
                    var task = new Task(UpdateEntriesAfterSomeTime);
                    task.Start();
                }
                else
                {
                    // Only the positioning display mode is turned off; the sensor display mode
                    // enabled above stays on.
                    IoC.Scene.DisableDisplayMode(PositioningDisplayMode.ModeId);
                }
            }
        }

        public string UpdatingButtonIcon
        {
            get
            {
                return UpdatingIsTurnedOn ? "pack://application:,,,/BRASAREX;component/Images/power_off.png" : "pack://application:,,,/BRASAREX;component/Images/power_on.png";
            }
        }

        public ReadOnlyObservableCollection<SensorEntry> Sensors
        {
            get { return new ReadOnlyObservableCollection<SensorEntry>(_sensors); }
        }

        public SensorEntry SelectedSensor
        {
            get { return _selectedSensor; }
            set
            {
                if(_selectedSensor == value)
                    return;
                
                _selectedSensor = value;
                RaisePropertyChanged("SelectedSensor");
                
                // If the user empties both criteria while a filter is applied, the filter is
                // dropped instead of leaving a filter with nothing to match.
                if(_filterIsApplied && !FilterCanBeApplied)
                    ClearFilter();

                // The sensor with a null SensorId is the "clear field" item added first in
                // PopulateSensors; picking it resets the selection to null, posted to the
                // dispatcher so it runs after this setter returns.
                if (_selectedSensor != null && _selectedSensor.SensorId == null)
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => SelectedSensor = null));
            }
        }

        public string ObjectNameFilter
        {
            get { return _objectNameFilter; }
            set
            {
                if(_objectNameFilter == value)
                    return;
                _objectNameFilter = value;
                RaisePropertyChanged("ObjectNameFilter");
                
                if (_filterIsApplied && !FilterCanBeApplied)
                    ClearFilter();
            }
        }

        public ReadOnlyObservableCollection<PositioningSystemJournalEntry> Entries
        {
            get
            {
                return new ReadOnlyObservableCollection<PositioningSystemJournalEntry>(_entries);
            }
        }

        public PositioningSystemJournalEntry SelectedEntry
        {
            get { return _selectedEntry; }
            set { 
                if(_selectedEntry == value)
                    return;
                _selectedEntry = value;
                RaisePropertyChanged("SelectedEntry");
            }
        }

        public bool ReadCurrentEntriesOnly
        {
            get { return _readCurrentEntriesOnly; }
            set
            {
                if(_readCurrentEntriesOnly == value)
                    return;
                _readCurrentEntriesOnly = value;
                RaisePropertyChanged("ReadCurrentEntriesOnly");
            }
        }

        private void UpdateEntriesAfterSomeTime()
        {
            var updateWasSuccessful = true;
            // Posted to the UI dispatcher because PopulateSensors and PopulateEntries change
            // collections bound to the view, while this method itself runs on a thread-pool task.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                new Action(() =>
                               {
                                   try
                                   {
                                       PopulateSensors();
                                       PopulateEntries();
                                       updateWasSuccessful = true;
                                   }
                                   catch (ArgumentException e)
                                   {
                                       // A connection or data-provider failure shows an error box
                                       // and turns updating off, which also stops the refresh
                                       // chain below.
                                       MessageBox.Show(e.Message, "Ошибка подключения к БД системы позиционирования", MessageBoxButton.OK, MessageBoxImage.Hand);
                                       updateWasSuccessful = false;
                                       UpdatingIsTurnedOn = false;
                                   }
                                   catch (OdbcException e)
                                   {
                                       MessageBox.Show(e.Message, "Ошибка подключения к БД системы позиционирования", MessageBoxButton.OK, MessageBoxImage.Hand);
                                       updateWasSuccessful = false;
                                       UpdatingIsTurnedOn = false;
                                   }
                               })
            );

            // RefreshInterval is in seconds; for example, a value of 5 sleeps 5000 ms before
            // deciding whether to schedule the next refresh.
            Thread.Sleep((int)PositioningSystemOptions.Default.RefreshInterval * 1000);
            var shouldBeUpdatedAgain = UpdatingIsTurnedOn;
            // The chain continues only while updating is still on and the last posted update did
            // not fail; otherwise no further task is created.
            if (shouldBeUpdatedAgain && updateWasSuccessful)
            {
                var task = new Task(UpdateEntriesAfterSomeTime);
                task.Start();
            }
        }

        private void PopulateSensors()
        {
            // Sensors are loaded only once per activation; UpdatingIsTurnedOn empties the list to
            // force a reload.
            if(_sensors.Count > 0)
                return;
            var oldSelectedSensor = SelectedSensor;

            _sensors.Clear();
            // The placeholder entry with a null id is always first, followed by the provider's
            // sensors sorted by name.
            _sensors.Add(new SensorEntry() { SensorId = null, SensorName = "<<Очистить поле>>" });
            _sensors.AddRange(
                DataProvider.Default.SensorEntries().OrderBy(s => s.SensorName)
            );
            // The previous selection is matched by SensorId on the reloaded list, so a sensor that
            // no longer exists leaves SelectedSensor null.
            if(oldSelectedSensor != null)
                SelectedSensor = _sensors.FirstOrDefault(s => s.SensorId == oldSelectedSensor.SensorId);
        }

        private void PopulateEntries()
        {
            // ReadCurrentEntriesOnly chooses between current entries and all entries for today;
            // the choice takes effect on the next refresh, not when the flag changes.
            var entriesEnumerable = ReadCurrentEntriesOnly ? 
                DataProvider.Default.CurrentJournalEntries() : 
                DataProvider.Default.JournalEntriesForToday();

            _unfilteredEntries.Clear();
            _unfilteredEntries.AddRange(
                entriesEnumerable.OrderByDescending(e => e.Date)
            );
            PopulateFilteredEntries(
                _unfilteredEntries.Where(e => !EntryIsFiltered(e) )
            );
        }

        private void PopulateFilteredEntries(IEnumerable<PositioningSystemJournalEntry> entries)
        {
            var oldSelectedEntry = SelectedEntry;
            _entries.Clear();
            // Entries are tested against EntryIsFiltered here as well, so every caller gets the
            // active filter even when it passes the unfiltered list, as ClearFilter does.
            _entries.AddRange(
                entries.Where(e => !EntryIsFiltered(e))
            );
            // The old selection is matched by Date, SensorId and ObjectName rather than by
            // reference, so the same journal row stays selected after a reload.
            if (oldSelectedEntry != null)
                SelectedEntry = _entries.FirstOrDefault(
                                        e => e.Date == oldSelectedEntry.Date &&
                                             e.SensorId == oldSelectedEntry.SensorId &&
                                             e.ObjectName == oldSelectedEntry.ObjectName);
            // Falls back to the newest entry, or to null when the filtered list is empty.
            if (SelectedEntry == null)
                SelectedEntry = _entries.FirstOrDefault();
            // Entries returns a fresh read-only wrapper, so raising the change notification makes
            // the view fetch it again.
            RaisePropertyChanged("Entries");
        }

        private void GoToSelectedSensor()
        {
            if (SelectedEntry == null)
                return;
            var scene = IoC.Scene;
            // Finds the first sensor rib item whose custom sensor id equals the entry's SensorId;
            // when none matches, the scene does not move.
            var entity = scene.RibItems(SensorRibItemCode).
                FirstOrDefault(s => s.CustomFields["positioning_system_sensor_id"] == SelectedEntry.SensorId);
            if(entity != null)
                scene.MoveToLocation(entity.Location);
        }

        private bool EntryIsFiltered(PositioningSystemJournalEntry entry)
        {
            if(!_filterIsApplied)
                return false;
            // A selected sensor limits entries to that SensorId; the "clear field" item never
            // reaches this point because the setter resets it to null.
            if (SelectedSensor != null && entry.SensorId != SelectedSensor.SensorId)
                return true;
            // Case-insensitive substring match: for example, a filter of "ab" keeps an entry named
            // "CAB-12" and drops one named "C-12".
            if (!string.IsNullOrEmpty(ObjectNameFilter) && !entry.ObjectName.ToLower().Contains(ObjectNameFilter.ToLower()))
                return true;
            return false;
        }

        private bool FilterCanBeApplied
        {
            // At least one criterion, a sensor or a non-empty name fragment, must be set before a
            // filter can be applied.
            get { return SelectedSensor != null || !string.IsNullOrEmpty(ObjectNameFilter); }
        }

        public Visibility FilterButtonVisibility
        {
            get { return _filterIsApplied ? Visibility.Collapsed : Visibility.Visible; }
        }

        public Visibility ClearFilterButtonVisibility
        {
            get { return _filterIsApplied ? Visibility.Visible : Visibility.Collapsed; }
        }

        private void Filter()
        {
            // Returns without effect when there is nothing to filter by or when a filter is
            // already applied, so calling it twice does not rebuild the list twice.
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
            // The flag is cleared before the list is rebuilt so that every entry passes; resetting
            // the sensor and name afterwards does not call ClearFilter again from their setters,
            // because the flag is already false.
            _filterIsApplied = false;
            PopulateFilteredEntries(_unfilteredEntries);
            SelectedSensor = null;
            ObjectNameFilter = string.Empty;
            RaisePropertyChanged("FilterButtonVisibility");
            RaisePropertyChanged("ClearFilterButtonVisibility");
        }
    }
}
