/*
 * Editing panel for user-defined airflow measurements. A host picks the panel through
 * IsApplicable, gets a fresh instance from CreateNew, and calls Initialize to bind a measurement
 * and fill the text box. Later the host calls Save to write the edited air quantity back.
 * Initialize must come before Save, because Save writes to the Measurement that Initialize sets.
 */
using System;
using System.Windows.Controls;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// The air quantity of a user-defined airflow measurement (UserDefinedQMeasurementType), in
    /// the units of AirQQuantity.
    /// </summary>
    internal partial class UserDefinedQMeasurementProps : UserControl, IMeasurementPropsPanel
    {
        public static readonly Guid IdValue = new Guid("a088d787-924a-410a-8af3-35c8e0236c46");

        public UserDefinedQMeasurementProps()
        {
            InitializeComponent();
        }

        #region IMeasurementPropsPanel

        public Guid Id => IdValue;

        public double OrderIndex => 1;

        public bool IsApplicable(Measurement measurement)
        {
            return measurement.TypeId == UserDefinedQMeasurementType.IdValue;
        }

        public Measurement Measurement { get; private set; }

        public void Initialize(Measurement measurement)
        {
            if (measurement == null)
                throw new ArgumentNullException(nameof(measurement));

            Measurement = measurement;
            // The box is tied to AirQQuantity, the same quantity that Save reads it as.
            UIControlHelpers.Configure(_tbValue, AirQQuantity.IdValue, MeasurementProps.Q(measurement));
        }

        public void Save()
        {
            UIControlHelpers.ReadValue(_tbValue, AirQQuantity.IdValue, false, value => { MeasurementProps.SetQ(Measurement, value.Value); });
        }

        public IMeasurementPropsPanel CreateNew()
        {
            return new UserDefinedQMeasurementProps();
        }

        #endregion
    }
}
