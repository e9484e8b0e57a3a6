/*
 * Edits the air temperature of a measurement of the AirTMeasurementType type. Initialize stores
 * the measurement and fills the value box with its temperature in display units. Save writes the
 * entered value back to that same measurement, so Initialize has to run first.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

using System;
using System.Windows.Controls;

namespace BRASAREX.Heat
{
    /// <summary>
    /// Interaction logic for UserDefinedTMeasurementProps.xaml
    /// </summary>
    partial class UserDefinedTMeasurementProps : UserControl, IMeasurementPropsPanel
    {
        public static readonly Guid IdValue = new Guid("aa6f9b9b-62bc-45c8-8160-5dfd9ef41678");

        public UserDefinedTMeasurementProps()
        {
            InitializeComponent();
            _tTitle.Text = IoC.Language.Text(UserDefinedTMeasurementPropsText.AirTId);
        }

        #region IMeasurementPropsPanel

        public Guid Id => IdValue;

        public double OrderIndex => 1;

        /// <summary>
        /// Applies only to the air temperature measurement type. A null measurement throws here,
        /// because its TypeId is read directly.
        /// </summary>
        public bool IsApplicable(Measurement measurement)
        {
            return measurement.TypeId == AirTMeasurementType.IdValue;
        }

        public Measurement Measurement { get; private set; }

        public void Initialize(Measurement measurement)
        {
            if (measurement == null)
                throw new ArgumentNullException("measurement");

            Measurement = measurement;
            UIControlHelpers.Configure(_tbValue, AirTemperatureQuantity.IdValue, MeasurementProps.Temperature(measurement));
        }

        public void Save()
        {
            UIControlHelpers.ReadValue(_tbValue, AirTemperatureQuantity.IdValue, false, value => { MeasurementProps.SetTemperature(Measurement, value.Value); });
        }

        /// <summary>
        /// Returns a new, uninitialized panel of the same kind; Initialize must be called on it
        /// before use.
        /// </summary>
        public IMeasurementPropsPanel CreateNew()
        {
            return new UserDefinedTMeasurementProps();
        }

        #endregion
    }
}
