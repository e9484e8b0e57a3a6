/*
 * Options page for the heat calculation defaults: the rib wall heat-transfer factor and the
 * airflow value paired with it, plus the default air and wall temperatures of the rib end node.
 * InitializeForm sets the captions and fills each box from the stored defaults in its quantity's
 * units, and Save reads the boxes back into the same settings. InitializeForm must run before
 * Save. The air temperature lives in AirOptions and the other values in HeatOptions.
 */
using System;
using System.Windows.Controls;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    /// <summary>
    /// Страница настроек теплофизического расчета: параметры выработки и конечного узла по умолчанию.
    /// </summary>
    internal partial class HeatOptionsForm : UserControl, IOptionsForm
    {
        public static readonly Guid IdValue = new Guid("3c0f7f0e-5a52-4a51-9a3e-0d6f4f1b2c11");
        public Guid Id => IdValue;

        public string DisplayName => IoC.Language.Text(CommonUITextModule.HeatId);

        public double OrderIndex => 3.6;

        public System.Windows.FrameworkElement UI => this;

        public HeatOptionsForm()
        {
            InitializeComponent();
        }

        public void InitializeForm()
        {
            var language = IoC.Language;
            _gbRibDefaults.Header = language.Text(HeatOptionsFormTextModule.RibDefaultsId);
            _tWallHeatTransferFactor.Text = language.Text(HeatOptionsFormTextModule.WallHeatTransferFactorId);
            _tWhenQ.Text = language.Text(HeatOptionsFormTextModule.WhenQIsId);
            _gbRibEndNodeDefaults.Header = language.Text(HeatOptionsFormTextModule.RibEndNodeDefaultsId);
            _tAirTemperature.Text = language.Text(HeatOptionsFormTextModule.AirTemperatureId);
            _tWallTemperature.Text = language.Text(HeatOptionsFormTextModule.WallTemperatureId);

            // The quantity id sets the units used to show and enter each value. The air and wall
            // temperature boxes share one temperature quantity.
            UIControlHelpers.Configure(_tbHeatTransferFactor, RockHeatTransferFactorQuantity.IdValue, HeatOptions.Default.DefaultHeatTransferFactor);
            UIControlHelpers.Configure(_tbHeatTransferFactorQ, AirQQuantity.IdValue, HeatOptions.Default.DefaultHeatTransferFactorQ);
            UIControlHelpers.Configure(_tbAirTemperature, AirTemperatureQuantity.IdValue, AirOptions.Default.DefaultAirTemperature);
            UIControlHelpers.Configure(_tbWallTemperature, AirTemperatureQuantity.IdValue, HeatOptions.Default.DefaultWallTemperature);
        }

        /// <summary>
        /// Пустые и неверные значения оставляют настройку как была.
        /// </summary>
        public void Save()
        {
            // These lines only assign the in-memory settings objects; nothing in this method
            // writes them to storage.
            UIControlHelpers.ReadValue(_tbHeatTransferFactor, RockHeatTransferFactorQuantity.IdValue, false, v => HeatOptions.Default.DefaultHeatTransferFactor = v.Value);
            UIControlHelpers.ReadValue(_tbHeatTransferFactorQ, AirQQuantity.IdValue, false, v => HeatOptions.Default.DefaultHeatTransferFactorQ = v.Value);
            UIControlHelpers.ReadValue(_tbAirTemperature, AirTemperatureQuantity.IdValue, false, v => AirOptions.Default.DefaultAirTemperature = v.Value);
            UIControlHelpers.ReadValue(_tbWallTemperature, AirTemperatureQuantity.IdValue, false, v => HeatOptions.Default.DefaultWallTemperature = v.Value);
        }
    }
}
