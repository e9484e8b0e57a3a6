/*
 * Edits the relative humidity of a humidity measurement. The constructor sets the panel caption.
 * Initialize stores the measurement and fills the value box with its relative humidity in display
 * units, and Save writes the entered value back to that same measurement, so Initialize must come
 * first.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

using System;
using System.Windows.Controls;

namespace BRASAREX.Heat
{
    /// <summary>
    /// Interaction logic for HumidityMeasurementProps.xaml
    /// </summary>
    partial class HumidityMeasurementProps : UserControl, IMeasurementPropsPanel
    {
        public static readonly Guid IdValue = new Guid("dce191d1-c064-4643-9473-1e1daac0f824");

        public HumidityMeasurementProps()
        {
            InitializeComponent();
            _tTitle.Text = IoC.Language.Text(HumidityMeasurementPropsText.HumidityId);
        }

        #region IMeasurementPropsPanel

        public Guid Id => IdValue;

        public double OrderIndex => 1;

        /// <summary>
        /// Applies only to measurements of the humidity type. The measurement must not be null
        /// here, because its TypeId is read directly.
        /// </summary>
        public bool IsApplicable(Measurement measurement)
        {
            return measurement.TypeId == HumidityMeasurementType.IdValue;
        }

        public Measurement Measurement { get; private set; }

        public void Initialize(Measurement measurement)
        {
            if (measurement == null)
                throw new ArgumentNullException("measurement");

            Measurement = measurement;
            UIControlHelpers.Configure(_tbValue, AirRelativeHumidityQuantity.IdValue, MeasurementProps.RelativeHumidity(measurement));
        }

        public void Save()
        {
            UIControlHelpers.ReadValue(_tbValue, AirRelativeHumidityQuantity.IdValue, false, value => { MeasurementProps.SetRelativeHumidity(Measurement, value.Value); });
        }

        /// <summary>
        /// Returns a fresh, uninitialized panel; Initialize must still be called on it before use.
        /// </summary>
        public IMeasurementPropsPanel CreateNew()
        {
            return new HumidityMeasurementProps();
        }

        #endregion
    }
}
