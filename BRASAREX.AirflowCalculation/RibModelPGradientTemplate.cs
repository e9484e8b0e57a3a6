/*
 * Configures a RibGradientTemplate for model pressure: the overrides supply the model pressure
 * gradient display mode id, the minimum, maximum and color schema from
 * RibAirGradientOptions.Default, and CalculatedAirP read at each rib end node rather than per rib.
 */
using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    class RibModelPGradientTemplate : RibGradientTemplate
    {
        protected override Guid DisplayModeId
        {
            get { return DisplayModelPGradientMode.ModeId; }
        }

        protected override double MaxValue
        {
            get { return RibAirGradientOptions.Default.MaxModelP; }
        }

        protected override double MinValue
        {
            get { return RibAirGradientOptions.Default.MinModelP; }
        }

        protected override int ColorSchema
        {
            get { return RibAirGradientOptions.Default.ModelPColorSchema; }
        }


        protected override double DisplayedValue(IRibEndNode ribEndNode)
        {
            return RibEndNodeProperties.CalculatedAirP(ribEndNode);
        }
    }
}
