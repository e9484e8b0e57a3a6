/*
 * Colors ribs by guaranteed air quantity, using the range and color schema from the default
 * gradient options.
 */
namespace BRASAREX.AirflowCalculation
{
	using BRASAREX.AirflowProperties;
	using BRASAREX.WelmeRen.Common;
	using System;

	internal class RibGuaranteedQColorTemplate : RibColorTemplate
	{
		protected override Guid DisplayModeId => DisplayRibGuaranteedQColorMode.ModeId;

		protected override double MaxValue => RibAirGradientOptions.Default.MaxGuaranteedQ;

		protected override double MinValue => RibAirGradientOptions.Default.MinGuaranteedQ;

		protected override int ColorSchema => RibAirGradientOptions.Default.GuaranteedQColorSchema;

		public override double DisplayedValue(IRib rib)
		{
			// The sign follows the rib's own flow. For example, with Q of -5 and a guaranteed Q of
			// 3, the rib is colored as -3. A NaN Q also takes this negated branch, because the
			// comparison fails.
			if (!(rib.Q >= 0.0))
			{
				return 0.0 - RibProperties.GuaranteedQ(rib);
			}
			return RibProperties.GuaranteedQ(rib);
		}
	}
}
