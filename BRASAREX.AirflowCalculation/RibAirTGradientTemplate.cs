/*
 * Configures a RibGradientTemplate for air temperature: the overrides supply the rib temperature
 * gradient display mode id, the minimum, maximum and color schema from
 * RibAirGradientOptions.Default, and AirT read at each rib end node rather than per rib.
 */
using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    class RibAirTGradientTemplate : RibGradientTemplate
    {
        protected override Guid DisplayModeId
        {
            get { return DisplayRibTGradientMode.ModeId; }
        }

        protected override double MaxValue
        {
            get { return RibAirGradientOptions.Default.MaxAirT; }
        }

        protected override double MinValue
        {
            get { return RibAirGradientOptions.Default.MinAirT; }
        }

        protected override int ColorSchema
        {
            get { return RibAirGradientOptions.Default.AirTColorSchema; }
        }


        protected override double DisplayedValue(IRibEndNode ribEndNode)
        {
            return RibEndNodeProperties.AirT(ribEndNode);
        }
    }
}
