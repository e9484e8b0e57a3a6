/*
 * Settings page for the default inputs of airflow calculation: pressure, rib cross-section area,
 * friction factor, fan diameter, fan maximum speed and confusor length, plus whether a
 * ventilation-mode change starts a recalculation. InitializeForm binds each box to a quantity id
 * and fills it from AirOptions.Default. Save reads the boxes back through
 * UIControlHelpers.ReadValue, whose callbacks write into the same shared options object.
 */
using System;
using System.Windows.Controls;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Interaction logic for AirDefaultsOptionForm.xaml
    /// </summary>
    internal partial class AirDefaultsOptionForm: UserControl, IOptionsForm
    {
        /// <summary>
        /// Fixed identifier for this page, returned by Id.
        /// </summary>
        public static readonly Guid IdValue = new Guid( "a128bd77-e3ec-4942-8631-89cc4f08200b" );
        public Guid Id => IdValue;

        public AirDefaultsOptionForm()
        {
            InitializeComponent();
        }

        public string DisplayName => IoC.LanguageIsEnglish ? "Ventilation 1" : "Вентиляция 1";

        /// <summary>
        /// 3.5 is just below the 3.51 of the other ventilation page.
        /// </summary>
        public double OrderIndex => 3.5;

        public System.Windows.FrameworkElement UI => this;

        public void InitializeForm()
        {
            UIControlHelpers.Configure(_tbReducedPressure, AirPressureQuantity.IdValue, AirOptions.Default.DefaultReducedPressure);
            UIControlHelpers.Configure(_tbRibCrossSectionArea, RibCrossAreaQuantity.IdValue, AirOptions.Default.DefaultCrossSectionArea);
            UIControlHelpers.Configure(_tbAlpha, RibFrictionFactorQuantity.IdValue, AirOptions.Default.DefaultAlpha );
            UIControlHelpers.Configure(_tbVentilatorDiameter, FanDiameterQuantity.IdValue, AirOptions.Default.DefaultFanDiameter );
            UIControlHelpers.Configure(_tbVentilatorMaxSpeed, FanImpellerSpeedQuantity.IdValue, AirOptions.Default.DefaultFanMaxSpeed );
            // The confusor length box is bound to the same quantity as the fan diameter box, not
            // to a length quantity of its own.
            UIControlHelpers.Configure(_tbConfusorLength, FanDiameterQuantity.IdValue, AirOptions.Default.DefaultConfusorLength );
            _cbRunAirflowCalculationByChangingVentMode.IsChecked = AirOptions.Default.RunAirflowCalculationByChangingVentMode;
        }

        public void Save()
        {
            UIControlHelpers.ReadValue(_tbReducedPressure, AirPressureQuantity.IdValue, false, pressure => AirOptions.Default.DefaultReducedPressure = pressure.Value);
            UIControlHelpers.ReadValue(_tbRibCrossSectionArea, RibCrossAreaQuantity.IdValue, false, area => AirOptions.Default.DefaultCrossSectionArea = area.Value);
            UIControlHelpers.ReadValue(_tbAlpha, RibFrictionFactorQuantity.IdValue, false, factor => AirOptions.Default.DefaultAlpha = factor.Value);
            UIControlHelpers.ReadValue(_tbVentilatorDiameter, FanDiameterQuantity.IdValue, false, diameter => AirOptions.Default.DefaultFanDiameter = diameter.Value);
            // The speed is read by hand so the value can be converted to int; it is stored only
            // when present and valid, otherwise the old setting stays.
            if (_tbVentilatorMaxSpeed.SelectedValue.HasValue && _tbVentilatorMaxSpeed.SelectedValueIsValid())
            {
                // The int cast drops any fraction, so 1450.7 is saved as 1450.
                AirOptions.Default.DefaultFanMaxSpeed = (int)_tbVentilatorMaxSpeed.SelectedValue.Value;
            }
            UIControlHelpers.ReadValue(_tbConfusorLength, FanDiameterQuantity.IdValue, false, length => AirOptions.Default.DefaultConfusorLength = length.Value );
            // An unchecked or indeterminate (null) box both save false.
            AirOptions.Default.RunAirflowCalculationByChangingVentMode = _cbRunAirflowCalculationByChangingVentMode.IsChecked == true;
        }
    }
}
