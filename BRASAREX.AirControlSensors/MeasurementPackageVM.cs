/*
 * Represents one timestamped batch of sensor measurements in the panel's list and, when applied,
 * pushes airflow results for it onto the scene. Apply first has the parent view model unapply
 * other packages and stop their calculations. It then either reuses results cached from an earlier
 * run, or builds known flows from the database readings for this timestamp, runs a flow
 * distribution task and caches the station and rib flows it produced. Cached results are written
 * back to the scene as user-defined station measurements and rib flows. IsCalculating and
 * IsAppliedOnSchema gate the Apply command and drive the busy indicator and background colour.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace BRASAREX.AirControlSensors
{
    class MeasurementPackageVM : ViewModelBase
    {
        public const int StationCode = 20;
        MeasurementPanelVM _parentVM;
        bool _isAppliedOnSchema;
        bool _canNotCalculateQs;
        string _tooltipMessage;
        bool _isCalculating;
        bool _calculationWasMade;
        RelayCommand _applyCommand;
        /// <summary>
        /// Measured flows keyed by station item id, filled by KnownQs from the database and kept so
        /// the results can be shown again without recalculating.
        /// </summary>
        readonly Dictionary<Guid, double> _stationQs = new Dictionary<Guid, double>();
        /// <summary>
        /// Flows of every aired rib, keyed by rib id, captured from the scene after a successful
        /// calculation and restored by DisplayCalculationResults.
        /// </summary>
        readonly Dictionary<Guid, double> _ribQs = new Dictionary<Guid, double>();
        /// <summary>
        /// Latest distribution task, kept so StopCalculation can cancel it.
        /// </summary>
        QDistributionTask _task;

        public ICommand ApplyCommand
        {
            get
            {
                // Created lazily once. It can execute only while the package is neither applied
                // nor calculating, and the setters of those two properties refresh that state.
                return _applyCommand ?? (_applyCommand = new RelayCommand(
                    args => !IsAppliedOnSchema && !IsCalculating,
                    args => Apply()));
            }
        }

        public MeasurementPackage Package
        {
            get;
            private set;
        }

        public bool IsAppliedOnSchema
        {
            get
            {
                return _isAppliedOnSchema;
            }
            set
            {
                if (_isAppliedOnSchema == value)
                    return;
                _isAppliedOnSchema = value;
                RaisePropertyChanged("IsAppliedOnSchema");
                // BackgroudColor depends on this flag, so its change is raised too.
                RaisePropertyChanged("BackgroudColor");
                ((RelayCommand)ApplyCommand).RefreshCanExecute();
            }
        }

        public bool IsCalculating
        {
            get
            {
                return _isCalculating;
            }
            private set
            {
                if (_isCalculating == value)
                    return;
                _isCalculating = value;
                RaisePropertyChanged("IsCalculating");
                RaisePropertyChanged("HourglassVisibility");
                ((RelayCommand)ApplyCommand).RefreshCanExecute();
            }
        }

        public bool CanNotCalculateQs
        {
            get
            {
                return _canNotCalculateQs;
            }
            set
            {
                // Unlike the other setters, this one raises notifications even when the value is
                // unchanged.
                _canNotCalculateQs = value;
                RaisePropertyChanged("CanNotCalculateQs");
                RaisePropertyChanged("BackgroudColor");
            }
        }

        public string TooltipMessage
        {
            get
            {
                return _tooltipMessage;
            }
            set
            {
                _tooltipMessage = value;
                RaisePropertyChanged("TooltipMessage");
            }
        }

        public Visibility HourglassVisibility
        {
            get
            {
                if (!_isCalculating)
                    return Visibility.Hidden;
                return Visibility.Visible;
            }
        }

        public bool CalculationWasMade
        {
            get
            {
                return _calculationWasMade;
            }
        }

        public Color BackgroudColor
        {
            get
            {
                // Failure takes precedence, so a package whose calculation failed is red even when
                // applied. Otherwise an unapplied package is grey (232, 235, 240) and an applied
                // one is blue.
                if (CanNotCalculateQs)
                    return StandardColors.DesignerRed;
                if (!IsAppliedOnSchema)
                    return Color.FromRgb(232, 235, 240);
                return StandardColors.DesignerBlue;
            }
        }

        public MeasurementPackageVM(MeasurementPackage package, MeasurementPanelVM parentVM)
        {
            if (package == null)
                throw new ArgumentNullException("package");
            if (parentVM == null)
                throw new ArgumentNullException("parentVM");
            Package = package;
            _parentVM = parentVM;
        }

        public bool DisplayDate
        {
            get; set;
        }
        public string DisplayName
        {
            get
            {
                // The parent sets DisplayDate when the listed packages span more than one calendar
                // day; the day and month name are then shown before the time.
                if (!DisplayDate)
                    return Package.Date.ToString("HH:mm:ss");
                return Package.Date.ToString("dd MMMM HH:mm:ss");
            }
        }

        /// <summary>
        /// unsetAutoRefreshMode is true for a user's apply, which turns off automatic application
        /// of new packages; the parent passes false when it applies the newest package itself.
        /// </summary>
        public void Apply(bool unsetAutoRefreshMode = true)
        {
            if (IsAppliedOnSchema)
                return;
            if (IsCalculating)
                return;
            if (unsetAutoRefreshMode)
                _parentVM.CalculateAirForNewPackages = false;
            // Other packages are unapplied and their running calculations stopped before this one
            // starts, so the schema does not keep showing another package.
            _parentVM.OnPackageIsAppliedOnSchema(this);
            // The first apply runs the calculation. IsAppliedOnSchema becomes true only in the
            // callback and only on success, so a failed run leaves the package unapplied and it
            // can be applied again. Later applies reuse the cached flows.
            if (!_calculationWasMade)
            {
                IsCalculating = true;
                var knownQs = KnownQs();
                CalculateAirflow(knownQs, success =>
                {
                    IsCalculating = false;
                    if (success)
                    {
                        _calculationWasMade = true;
                        IsAppliedOnSchema = true;
                    }
                });
            }
            else
            {
                DisplayCalculationResults();
                IsAppliedOnSchema = true;
            }
        }

        /// <summary>
        /// Cancels the running task, if any, and clears the busy flag at once, which re-enables the
        /// Apply command.
        /// </summary>
        public void StopCalculation()
        {
            if(_task != null)
                _task.CancelCalculation();
            IsCalculating = false;
        }

        /// <summary>
        /// Collects scene items whose ItemCode equals StationCode and that are linked to a database
        /// station id; when UseVisibleRibsOnly is on, only visible ones are kept.
        /// </summary>
        IEnumerable<IRibItem> TargetStations()
        {
            var useVisibleRibsOnly = QDistributionProperties.Default.UseVisibleRibsOnly;
            List<IRibItem> ribItems = IoC.Scene.RibItems().ToList();
            List<IRibItem> targetRibItems = new List<IRibItem>();
            for (int i1 = 0; i1 < ribItems.Count; i1++)
            {
                var ribItem = ribItems[i1];
                if (ribItem.ItemCode == StationCode &&
                    StationProperties.DbStationId(ribItem).HasValue &&
                    (!useVisibleRibsOnly || ribItem.IsVisible))
                    targetRibItems.Add(ribItem);
            }
            return targetRibItems;
        }

        Dictionary<Guid, StationQInfo> KnownQs()
        {
            Dictionary<int, AirControlMeasurement> dbMeasurements = new Dictionary<int, AirControlMeasurement>();
            // If the query or ToDictionary throws (ToDictionary does so for duplicate sensor ids),
            // the assignment is skipped and the empty dictionary remains, leaving no known flows.
            ErrorHandler.TryExecuteDbAction(() => dbMeasurements = _parentVM.Db.AirControlMeasurements(Package.Date).ToDictionary(m => m.SensorId));
            Dictionary<Guid, StationQInfo> knownQs = new Dictionary<Guid, StationQInfo>();
            _stationQs.Clear();
            var targetStations = TargetStations();
            foreach (var targetStation in targetStations)
            {
                var dbStationId = StationProperties.DbStationId(targetStation);
                // Stations without a reading at this package's timestamp are left out.
                if (dbStationId.HasValue && dbMeasurements.ContainsKey(dbStationId.Value))
                {
                    double q = dbMeasurements[dbStationId.Value].Q;
                    if (!_stationQs.ContainsKey(targetStation.Id))
                        _stationQs.Add(targetStation.Id, q);
                    // The flow is attached to the station's rib. When several stations share a
                    // rib, the first one met supplies the rib's known flow, and QIsPrecise is
                    // false for every entry.
                    if (!knownQs.ContainsKey(targetStation.Rib.Id))
                        knownQs.Add(targetStation.Rib.Id, new StationQInfo(){ Q = q, QIsPrecise = false});
                }
            }
            return knownQs;
        }

        public bool SeparateCalculationThread
        {
            get { return _parentVM.SeparateCalculationThread; }
        }

        void CalculateAirflow(Dictionary<Guid, StationQInfo> knownQs, Action<bool> afterAction)
        {
            // With no known flows no task runs and the callback reports success, so the package is
            // marked as calculated and applied without producing new results.
            if (knownQs.Count == 0)
            {
                if(afterAction != null)
                    afterAction.Invoke(true);
                return;
            }
            // The task does not save results itself; they are captured into _ribQs and written to
            // the scene by this class.
            _task = new QDistributionTask { SaveResultsAfterCalculation = false, SeparateCalculationThread = SeparateCalculationThread };
            _task.Run(knownQs, success =>
            {
                // On failure, the task's error message becomes the tooltip and the background
                // turns red; on success both are cleared.
                CanNotCalculateQs = !success;
                if (!success)
                    TooltipMessage = _task.ErrorMessage;
                else
                    TooltipMessage = null;
                if(success)
                    DoOnUIThread(() =>
                   {
                       SaveCurrentRibQs();
                       DisplayCalculationResults();
                   });
                if (afterAction != null)
                   afterAction.Invoke(success);
            });
        }

        void DoOnUIThread(Action action)
        {
            // When the task runs on its own thread, the action is queued on the application
            // dispatcher and runs later, not before this method returns; otherwise it runs inline.
            if (SeparateCalculationThread)
                Application.Current.Dispatcher.BeginInvoke(new Action(() => action.Invoke()));
            else
                action.Invoke();
        }

        /// <summary>
        /// Snapshots the flow of every rib that has an aired rib, so this package's results can be
        /// restored after another package has overwritten the scene.
        /// </summary>
        void SaveCurrentRibQs()
        {
            _ribQs.Clear();
            List<IRib> ribs = IoC.Scene.Ribs().ToList();
            for (int i = 0; i < ribs.Count; i++)
            {
                var rib = ribs[i];
                var airedRib = RibProperties.AiredRib(rib);
                if (airedRib != null && !_ribQs.ContainsKey(rib.Id))
                    _ribQs.Add(rib.Id, airedRib.Q);
            }
        }

        void SetStationQ(IRibItem station, double q)
        {
            // Takes the station's newest user-defined Q measurement. If there is none, a new one
            // is created with the flow; otherwise its flow is updated and it is stamped with the
            // current time.
            var userDefinedQMeasurement = IoC.Measurements.MeasurementsByObject(station.Id).OrderByDescending(m => m.Date).FirstOrDefault(m => m.TypeId == UserDefinedQMeasurementType.IdValue);
            if (userDefinedQMeasurement == null)
            {
                userDefinedQMeasurement = new Measurement { ObjectId = station.Id, TypeId = UserDefinedQMeasurementType.IdValue };
                MeasurementProps.SetQ(userDefinedQMeasurement, q);
                IoC.Measurements.AddMeasurement(userDefinedQMeasurement);
            }
            else
            {
                userDefinedQMeasurement.Date = DateTime.Now;
                MeasurementProps.SetQ(userDefinedQMeasurement, q);
            }
            // The station is redrawn in either case.
            IoC.Scene.RaiseVisualObjectChanged(station);
        }

        void DisplayCalculationResults()
        {
            var scene = IoC.Scene;
            List<KeyValuePair<Guid, double>> stationQs = _stationQs.ToList();
            for (int i = 0; i < stationQs.Count; i++)
            {
                KeyValuePair<Guid, double> stationQ = stationQs[i];
                IRibItem station = scene.RibItem(stationQ.Key);
                // Stations removed from the scene since the calculation are skipped.
                if (station != null)
                    SetStationQ(station, stationQ.Value);
            }
            // Rib flows are restored the same way, skipping ribs no longer in the scene, and the
            // whole scene is refreshed once at the end.
            List<KeyValuePair<Guid, double>> ribQs = _ribQs.ToList();
            for (int i = 0; i < ribQs.Count; i++)
            {
                KeyValuePair<Guid, double> ribQ = ribQs[i];
                var rib = scene.Rib(ribQ.Key);
                if (rib != null)
                {
                    rib.Q = ribQ.Value;
                    IoC.Scene.RaiseVisualObjectChanged(rib);
                }
            }
            IoC.Scene.Refresh();
        }
    }
}
