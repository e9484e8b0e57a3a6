/*
 * Colors each rib by the concentration of one gas, chosen in the gas emission options. It uses
 * those options' minimum, maximum and color scheme and is tied to the rib gas concentration
 * display mode.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.EmergencyPlan
{
    internal class RibGasConcentrationColorTemplate : RibColorTemplate
    {
        protected override Guid DisplayModeId => DisplayRibGasConcentrationGradientMode.ModeId;
        protected override double MaxValue => GasEmissionGradientOptions.Default.MaxGasConcentration;
        protected override double MinValue => GasEmissionGradientOptions.Default.MinGasConcentration;
        protected override int ColorSchema => GasEmissionGradientOptions.Default.GasConcentrationColorSchema;
        public override double DisplayedValue(IRib rib)
        {
            switch (GasEmissionGradientOptions.Default.GasType)
            {
                case GasEmissionTypes.CarbonMonoxide:
                    return AirflowProperties.RibProperties.CarbonMonoxideConcentration(rib);
                case GasEmissionTypes.Hydrogen:
                    return AirflowProperties.RibProperties.HydrogenConcentration(rib);
                // Carbon monoxide and hydrogen have their own readings; any other gas type falls
                // back to the methane concentration.
                default:
                    return AirflowProperties.RibProperties.MethaneConcentration(rib);
            }
        }
    }
}
