/*
 * Drives the sensors panel. Connecting to the database starts a background loop that, every
 * RefreshInterval seconds, asks the UI dispatcher to reload the packages in the current time
 * window and, in automatic mode, to apply the newest one. Packages are listed newest first, and
 * existing view models are reused across reloads so their cached results survive. Choosing a date
 * range turns automatic mode off, and turning it back on clears the range so the window again ends
 * at the current time.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using Ninject;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;

namespace BRASAREX.AirControlSensors
{
    internal class MeasurementPanelVM : ViewModelBase
    {
        /// <summary>
        /// Minutes of history shown when no start date is set.
        /// </summary>
        public const double DefaultMeasurementDisplayTimeInterval = 30;
        bool _isConnectedToDb;
        bool _calculateAirForNewPackages;
        DateTime? _startDate;
        DateTime? _endDate;
        bool _stopPackagePopulatingThread;
        /// <summary>
        /// Identity of the current loop. Each start replaces it, so a loop from an earlier start
        /// exits even if a reconnect has cleared the stop flag again.
        /// </summary>
        volatile object _packagePopulatingToken;
        RelayCommand _setDateTimeRangeCommand;

        public ICommand SetDateTimeRangeCommand
        {
            get { return _setDateTimeRangeCommand ?? (_setDateTimeRangeCommand = new RelayCommand(args => SetDateTimeRange())); }
        }

        public bool IsConnectedToDb
        {
            get
            {
                return _isConnectedToDb;
            }
            set
            {
                if (_isConnectedToDb == value)
                    return;
                // Connecting first creates and probes a provider. If the probe fails, the flag
                // stays false and no change is raised.
                if (value && !CreateDataProvider())
                    return;
                _isConnectedToDb = value;
                // Disconnecting only sets the stop flag; the loop sees it after its current sleep.
                if (_isConnectedToDb)
                    StartPackagePopulatingThread();
                else
                    StopPackagePopulatingThread();
                RaisePropertyChanged("IsConnectedToDb");
            }
        }

        public bool CalculateAirForNewPackages
        {
            get
            {
                return _calculateAirForNewPackages;
            }
            set
            {
                if (_calculateAirForNewPackages == value)
                    return;
                _calculateAirForNewPackages = value;
                // Entering automatic mode drops any chosen range, reloads the window ending now
                // and applies the newest package.
                if (_calculateAirForNewPackages)
                {
                    _startDate = null;
                    _endDate = null;
                    PopulatePackages();
                    ApplyFirstPackage();
                }
                RaisePropertyChanged("CalculateAirForNewPackages");
            }
        }

        public ReadOnlyObservableCollection<MeasurementPackageVM> Packages
        {
            // Each read returns a new read-only wrapper over the same live collection.
            get { return new ReadOnlyObservableCollection<MeasurementPackageVM>(_packages); }
        }

        public DataProvider Db
        {
            get; private set;
        }

        internal bool CreateDataProvider(string connection = null)
        {
            Db = new DataProvider(connection ?? AirControlSensorsOptions.Default.DbConnectionString);
            var connectionWasEstablished = false;
            // Reading the sensor list acts as a connectivity probe, and connectionWasEstablished
            // is set only if it completes. Db has already been replaced even when the probe fails.
            ErrorHandler.TryExecuteDbAction(() => { Db.AirControlSensors(); connectionWasEstablished = true; });
            return connectionWasEstablished;
        }

        private void StartPackagePopulatingThread()
        {
            _stopPackagePopulatingThread = false;
            var token = new object();
            _packagePopulatingToken = token;
            var thread = new Thread(() => {
                while (!_stopPackagePopulatingThread && token == _packagePopulatingToken && Application.Current != null)
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        PopulatePackages();
                        if (CalculateAirForNewPackages)
                            ApplyFirstPackage();
                    }));
                    // RefreshInterval is in seconds, so a value of 5 gives a 5000 ms pause. The
                    // reload is only queued, so the sleep begins without waiting for it.
                    Thread.Sleep((int)AirControlSensorsOptions.Default.RefreshInterval * 1000);
                } });
            thread.IsBackground = true;
            thread.Start();
        }

        void ApplyFirstPackage()
        {
            var p = _packages.FirstOrDefault();
            if (p == null)
                return;
            // Passing false keeps automatic mode on.
            p.Apply(false);
        }

        private void StopPackagePopulatingThread()
        {
            _stopPackagePopulatingThread = true;
        }

        internal bool PopulatePackages()
        {
            // Without a chosen range, the window is the last 30 minutes, so at 14:00 it covers
            // 13:30 to 14:00. If only an end is set, the start is 30 minutes before that end.
            DateTime endDate = _endDate ?? DateTime.Now;
            DateTime startDate = _startDate ?? endDate.AddMinutes(-DefaultMeasurementDisplayTimeInterval);
            List<MeasurementPackage> newPackages = new List<MeasurementPackage>();
            bool packagesWereRead = false;
            ErrorHandler.TryExecuteDbAction(
                () => { newPackages.AddRange(Db.MeasurementPackages(startDate, endDate)); packagesWereRead = true; });
            if (packagesWereRead)
            {
                // toRemove gathers the view models of the new list: existing ones whose date is
                // still returned, reused with their cached results, plus new ones for unseen
                // dates. Packages missing from the result are dropped.
                var toRemove = new List<MeasurementPackageVM>();
                foreach (var p in _packages.Where(
                    p => newPackages.Any(
                        pp => pp.Date == p.Package.Date)))
                    toRemove.Add(p);
                foreach (var p in newPackages.Where(
                    p => _packages.All(
                        pp => pp.Package.Date != p.Date)))
                    toRemove.Add(new MeasurementPackageVM(p, this));
                _packages.Clear();
                _packages.AddRange(toRemove.OrderByDescending(p => p.Package.Date));
                if (_packages.Count > 0)
                {
                    var firstPackageDate = _packages[0].Package.Date.Date;
                    // Dates are shown when the packages span more than one calendar day.
                    var displayDate = _packages.Any(p => p.Package.Date.Date != firstPackageDate);
                    foreach (var p in _packages)
                        p.DisplayDate = displayDate;
                }
                // The notification is sent only after a successful read and only if a service is
                // registered.
                var notificationService = IoC.Default.TryGet<INotificationService>();
                if (notificationService != null)
                    notificationService.Notify(IoC.LanguageIsEnglish ? "Airflow monitoring" : "Мониторинг воздухораспределения",
                        IoC.LanguageIsEnglish ? "Synchronizing with the database" : "Синхронизация с базой данных");
            }
            return packagesWereRead;
        }
        public void OnPackageIsAppliedOnSchema(MeasurementPackageVM packageVM)
        {
            if (packageVM == null)
                throw new ArgumentNullException("packageVM");
            // Packages are matched by timestamp, not by reference.
            foreach (var p in _packages.Where(p => p.Package.Date != packageVM.Package.Date))
            {
                p.IsAppliedOnSchema = false;
                if(p.IsCalculating)
                    p.StopCalculation();
            }
        }

        void SetDateTimeRange()
        {
            var form = new MeasurementDateRangeForm { Owner = IoC.Shell.OwnerForDialogs, 
                StartDate = _startDate ?? DateTime.Now.AddMinutes(-DefaultMeasurementDisplayTimeInterval),
                EndDate = _endDate ?? DateTime.Now
            };
            if (form.ShowDialog() != true)
                return;
            _startDate = form.StartDate;
            _endDate = form.EndDate;
            // Any chosen bound turns automatic mode off, so the list stays on the chosen window
            // instead of jumping to the newest packages.
            if (_startDate.HasValue || _endDate.HasValue)
                CalculateAirForNewPackages = false;
            PopulatePackages();
        }

        /// <summary>
        /// Read by the package view models to decide whether calculations run on their own thread,
        /// with results marshalled through the dispatcher.
        /// </summary>
        public bool SeparateCalculationThread
        {
            get;
            set;
        }
        readonly SmartCollection<MeasurementPackageVM> _packages = new SmartCollection<MeasurementPackageVM>();
    }
}
