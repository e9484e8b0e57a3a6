/*
 * Panel that edits the pressure of a user-defined pressure measurement in one pressure box.
 * Initialize stores the measurement and shows its stored pressure; Save writes the box back into
 * that measurement, so Initialize must run first. CreateNew hands the host a fresh panel with no
 * measurement.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

using System;
using System.Windows.Controls;

namespace BRASAREX.VentSurvey
{
    /// <summary>
    /// Interaction logic for UserDefinedPMeasurementProps.xaml
    /// </summary>
    partial class UserDefinedPMeasurementProps : UserControl, IMeasurementPropsPanel
    {
        public static readonly Guid IdValue = new Guid("99cc4fce-fc15-4724-afc0-f5f684bb325c");

        public UserDefinedPMeasurementProps()
        {
            InitializeComponent();
        }

        #region IMeasurementPropsPanel

        public Guid Id => IdValue;

        public double OrderIndex => 1;

        /// <summary>
        /// The panel is offered only for measurements of the user-defined pressure type.
        /// </summary>
        public bool IsApplicable(Measurement measurement)
        {
            return measurement.TypeId == UserDefinedPMeasurementType.IdValue;
        }

        public Measurement Measurement { get; private set; }

        public void Initialize(Measurement measurement)
        {
            if (measurement == null)
                throw new ArgumentNullException("measurement");

            // The stored measurement is the one Save writes to, so each Initialize ties the panel
            // to one measurement.
            Measurement = measurement;
            UIControlHelpers.Configure(_tbValue, AirPressureQuantity.IdValue, MeasurementProps.Pressure(measurement));
        }

        public void Save()
        {
            // The pressure is set on the measurement only inside the callback that ReadValue
            // invokes with the parsed value.
            UIControlHelpers.ReadValue(_tbValue, AirPressureQuantity.IdValue, false, value => { MeasurementProps.SetPressure(Measurement, value.Value); });
        }

        /// <summary>
        /// The new panel has no measurement until its own Initialize is called.
        /// </summary>
        public IMeasurementPropsPanel CreateNew()
        {
            return new UserDefinedPMeasurementProps();
        }

        #endregion
    }
}
