/*
 * Colors ribs as a gradient of the accident explosion pressure at their end nodes. It uses the
 * minimum, maximum and color scheme from the explosion pressure options and is tied to the
 * pressure-distribution display mode.
 */
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.EmergencyPlan
{
    public class PressureDistributionGradientTemplate : RibGradientTemplate
    {
        protected override Guid DisplayModeId => DisplayPressureDistributionGradientMode.ModeId;
        protected override double MaxValue => ExplosionPressureGradientOptions.Default.MaxPressure;
        protected override double MinValue => ExplosionPressureGradientOptions.Default.MinPressure;
        protected override int ColorSchema => ExplosionPressureGradientOptions.Default.ColorSchema;
        protected override double DisplayedValue(IRibEndNode ribEndNode)
        {
            return RibEndNodeProperties.AccidentExplosionPressure(ribEndNode);
        }
    }
}
