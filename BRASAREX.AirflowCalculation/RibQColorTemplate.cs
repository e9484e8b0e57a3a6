/*
 * Configures a RibColorTemplate for air quantity, giving the Q display mode id, range and color
 * schema from RibAirGradientOptions.Default.
 */
using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    class RibQColorTemplate : RibColorTemplate
    {
        protected override Guid DisplayModeId
        {
            get { return DisplayRibQColorMode.ModeId; }
        }

        protected override double MaxValue
        {
            get { return RibAirGradientOptions.Default.MaxAirQ; }
        }

        protected override double MinValue
        {
            get { return RibAirGradientOptions.Default.MinAirQ; }
        }

        protected override int ColorSchema
        {
            get { return RibAirGradientOptions.Default.AirQColorSchema; }
        }

        public override double DisplayedValue(IRib rib)
        {
            // Uses |Q|, so Q = -8 and Q = 8 share one color.
            return Math.Abs(rib.Q);
        }
    }
}
