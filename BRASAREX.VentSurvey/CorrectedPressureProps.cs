/*
 * Panel that edits the raw barometer reading of a corrected-pressure measurement in one pressure
 * box. Initialize stores the measurement and fills the box; Save writes the box back into that
 * same measurement, so Initialize must run first. CreateNew gives the host a fresh, uninitialized
 * panel of this kind.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

using System;
using System.Windows.Controls;

namespace BRASAREX.VentSurvey
{
    /// <summary>
    /// Interaction logic for CorrectedPressureProps.xaml
    /// </summary>
    partial class CorrectedPressureProps : UserControl, IMeasurementPropsPanel
    {
        public static readonly Guid IdValue = new Guid("e3fbcafc-e075-45c7-8c7c-f776921313ac");

        public CorrectedPressureProps()
        {
            InitializeComponent();
        }

        #region IMeasurementPropsPanel

        public Guid Id => IdValue;

        public double OrderIndex => 1;

        /// <summary>
        /// The panel is offered only for measurements of the corrected pressure type.
        /// </summary>
        public bool IsApplicable(Measurement measurement)
        {
            return measurement.TypeId == CorrectedPMeasurementType.IdValue;
        }

        public Measurement Measurement { get; private set; }

        /// <summary>
        /// The stored measurement is the one Save later writes to, so a panel is tied to one
        /// measurement per Initialize.
        /// </summary>
        public void Initialize(Measurement measurement)
        {
            if (measurement == null)
                throw new ArgumentNullException("measurement");

            Measurement = measurement;
            // The box shows the stored reading, not the corrected value computed by the
            // measurement type.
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
            return new CorrectedPressureProps();
        }

        #endregion
    }
}
