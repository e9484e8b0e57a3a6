/*
 * Configures a RibColorTemplate for power input per length: the overrides give the matching
 * display mode id, the range and color schema from RibAirGradientOptions.Default, and the value
 * computed for each rib by RibProperties.CalculatePowerInputPerL.
 */
using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    class RibPowerInputColorPerLTemplate : RibColorTemplate
    {
        protected override Guid DisplayModeId
        {
            get { return DisplayPowerInputPerLColorMode.ModeId; }
        }

        protected override double MaxValue
        {
            get { return RibAirGradientOptions.Default.MaxPowerInputPerL; }
        }

        protected override double MinValue
        {
            get { return RibAirGradientOptions.Default.MinPowerInputPerL; }
        }

        protected override int ColorSchema
        {
            get { return RibAirGradientOptions.Default.PowerInputPerLColorSchema; }
        }

        public override double DisplayedValue(IRib rib)
        {
            return RibProperties.CalculatePowerInputPerL(rib);
        }
    }
}
