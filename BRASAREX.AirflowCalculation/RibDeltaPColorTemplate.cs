/*
 * Configures a RibColorTemplate for pressure drop, giving the delta-P display mode id, range and
 * color schema from RibAirGradientOptions.Default.
 */
using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    class RibDeltaPColorTemplate : RibColorTemplate
    {
        protected override Guid DisplayModeId
        {
            get { return DisplayRibDeltaPColorMode.ModeId; }
        }

        protected override double MaxValue
        {
            get { return RibAirGradientOptions.Default.MaxModelDeltaP; }
        }

        protected override double MinValue
        {
            get { return RibAirGradientOptions.Default.MinModelDeltaP; }
        }

        protected override int ColorSchema
        {
            get { return RibAirGradientOptions.Default.ModelDeltaPColorSchema; }
        }

        public override double DisplayedValue(IRib rib)
        {
            // Takes the absolute value, so drops of -120 and +120 map to the same color.
            return Math.Abs(RibProperties.TgdAirPDelta(rib));
        }
    }
}
