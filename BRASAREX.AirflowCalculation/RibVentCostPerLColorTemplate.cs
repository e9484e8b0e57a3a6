/*
 * Configures a RibColorTemplate for ventilation cost per length: the overrides give the matching
 * display mode id, the range and color schema from RibAirGradientOptions.Default, and the yearly
 * cost per length computed for each rib.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    class RibVentCostPerLColorTemplate : RibColorTemplate
    {
        protected override System.Guid DisplayModeId
        {
            get { return DisplayVentCostPerLColorMode.ModeId; }
        }

        protected override double MaxValue
        {
            get { return RibAirGradientOptions.Default.MaxVentCostPerL; }
        }

        protected override double MinValue
        {
            get { return RibAirGradientOptions.Default.MinVentCostPerL; }
        }

        protected override int ColorSchema
        {
            get { return RibAirGradientOptions.Default.VentCostPerLColorSchema; }
        }

        public override double DisplayedValue(IRib rib)
        {
            return RibProperties.CalculateVentCostPerYearPerL(rib);
        }
    }
}
