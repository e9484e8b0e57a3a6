/*
 * Configures a RibColorTemplate for Q deviation: the overrides give the Q deviation display mode
 * id, the range and color schema from RibAirGradientOptions.Default, and RibProperties.QDeviation
 * of each rib, passed on with its sign.
 */
using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    class RibQDeviationColorTemplate : RibColorTemplate
    {
        protected override Guid DisplayModeId
        {
            get { return DisplayRibQDeviationColorMode.ModeId; }
        }

        protected override double MaxValue
        {
            get { return RibAirGradientOptions.Default.MaxQDeviation; }
        }

        protected override double MinValue
        {
            get { return RibAirGradientOptions.Default.MinQDeviation; }
        }

        protected override int ColorSchema
        {
            get { return RibAirGradientOptions.Default.QDeviationColorSchema; }
        }

        public override double DisplayedValue(IRib rib)
        {
            return RibProperties.QDeviation(rib);
        }
    }
}
