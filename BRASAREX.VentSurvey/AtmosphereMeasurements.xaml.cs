/*
 * Dialog that edits the surface atmosphere settings and the list of atmosphere pressure
 * measurements. It loads the service's standard pressure, elevation and density, plus a
 * date-sorted copy of the stored pressure measurements. Add and Delete change only that copy. OK
 * writes the three values to the service, removes stored measurements missing from the copy and
 * adds the copy's entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentSurvey
{
    /// <summary>
    /// Interaction logic for AtmosphereMeasurements.xaml: the surface atmosphere (AtmosphereService)
    /// and the atmosphere pressure measurements of the scheme; both are written back on OK.
    /// </summary>
    internal partial class AtmosphereMeasurements : Window
    {
        private readonly List<Measurement> _measurements;

        public AtmosphereMeasurements()
        {
            InitializeComponent();

            var atmosphere = AtmosphereService.Default;
            UIControlHelpers.Configure(_tbStandardPressure, AirPressureQuantity.IdValue, atmosphere.StandardPressure);
            UIControlHelpers.Configure(_tbElevation, ElevationQuantity.IdValue, atmosphere.Elevation);
            UIControlHelpers.Configure(_tbDensity, AirDensityQuantity.IdValue, atmosphere.Density);
            // The pressure box for a new measurement starts at the standard pressure, and the date
            // box starts at the current time.
            UIControlHelpers.Configure(_tbPressure, AirPressureQuantity.IdValue, atmosphere.StandardPressure);
            _tbDate.Text = DateTime.Now.ToString("g");

            _measurements = IoC.Measurements.MeasurementsByType(AtmospherePMeasurementType.IdValue).OrderBy(m => m.Date).ToList();
            ShowMeasurements();
        }

        private void ShowMeasurements()
        {
            // The list box shows one string per entry in the order of _measurements, so a selected
            // index is also an index into _measurements.
            _lbMeasurements.ItemsSource = _measurements
                .Select(m => $"{m.Date:g}   {IoC.UnitDisplayValueStr(AirPressureQuantity.IdValue, m.Pressure(), true, false)} {IoC.UnitStr(AirPressureQuantity.IdValue)}")
                .ToList();
        }

        /// <summary>
        /// A date that does not parse in the user's culture adds nothing.
        /// </summary>
        private void BtAddClick(object sender, RoutedEventArgs e)
        {
            if (!DateTime.TryParse(_tbDate.Text, out var date))
                return;

            UIControlHelpers.ReadValue(_tbPressure, AirPressureQuantity.IdValue, false, pressure =>
            {
                var measurement = new Measurement { TypeId = AtmospherePMeasurementType.IdValue, Date = date };
                measurement.SetPressure(pressure.Value);
                _measurements.Add(measurement);
                // Sorting after each add keeps the entries in date order, which keeps list box
                // indices matching _measurements.
                _measurements.Sort((a, b) => a.Date.CompareTo(b.Date));
            });
            ShowMeasurements();
        }

        private void BtDeleteClick(object sender, RoutedEventArgs e)
        {
            // Nothing is selected when the index is -1.
            if (_lbMeasurements.SelectedIndex < 0)
                return;

            _measurements.RemoveAt(_lbMeasurements.SelectedIndex);
            ShowMeasurements();
        }

        private void BtOkClick(object sender, RoutedEventArgs e)
        {
            var atmosphere = AtmosphereService.Default;
            // The three settings go straight to the shared AtmosphereService.Default instance.
            UIControlHelpers.ReadValue(_tbStandardPressure, AirPressureQuantity.IdValue, false, value => atmosphere.StandardPressure = value.Value);
            UIControlHelpers.ReadValue(_tbElevation, ElevationQuantity.IdValue, false, value => atmosphere.Elevation = value.Value);
            UIControlHelpers.ReadValue(_tbDensity, AirDensityQuantity.IdValue, false, value => atmosphere.Density = value.Value);

            // The service skips measurements it already holds, so only the new ones are added.
            foreach (var removed in IoC.Measurements.MeasurementsByType(AtmospherePMeasurementType.IdValue).Except(_measurements).ToList())
                IoC.Measurements.RemoveMeasurement(removed.Id);
            // The full list is passed, unchanged entries included.
            IoC.Measurements.AddMeasurement(_measurements.ToArray());

            // Closing any other way leaves both the service and the stored measurements untouched,
            // since every change waits for OK.
            DialogResult = true;
        }
    }
}
