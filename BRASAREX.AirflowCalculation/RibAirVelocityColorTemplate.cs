/*
 * Configures a RibColorTemplate for air velocity: the overrides give the air velocity color
 * display mode id, the velocity range and color schema from RibAirGradientOptions.Default, and
 * each rib's AirVelocity, passed on with its sign, as the value to color.
 */
using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    class RibAirVelocityColorTemplate : RibColorTemplate
    {
        protected override Guid DisplayModeId
        {
            get { return DisplayRibAirVelocityColorMode.ModeId; }
        }

        protected override double MaxValue
        {
            get { return RibAirGradientOptions.Default.MaxAirVelocity; }
        }

        protected override double MinValue
        {
            get { return RibAirGradientOptions.Default.MinAirVelocity; }
        }

        protected override int ColorSchema
        {
            get { return RibAirGradientOptions.Default.AirVelocityColorSchema; }
        }

        public override double DisplayedValue(IRib rib)
        {
            return RibProperties.AirVelocity(rib);
        }
    }
}
