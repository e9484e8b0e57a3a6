/*
 * Colors ribs by air temperature while the air temperature gradient mode is active, using the
 * default gradient range and schema. The shading is driven by a value taken at each end node, not
 * by one value per rib.
 */
namespace BRASAREX.AirflowCalculation
{
	using BRASAREX.AirflowProperties;
	using BRASAREX.WelmeRen.Common;
	using System;

	internal class RibModalAirTGradientTemplate : RibGradientTemplate
	{
		protected override Guid DisplayModeId => DisplayRibModalTGradientMode.ModeId;

		protected override double MaxValue => RibAirGradientOptions.Default.MaxAirT;

		protected override double MinValue => RibAirGradientOptions.Default.MinAirT;

		protected override int ColorSchema => RibAirGradientOptions.Default.AirTColorSchema;

		protected override double DisplayedValue(IRibEndNode ribEndNode)
		{
			return RibEndNodeProperties.GetAirflowStabilityCalculatedTemperature(ribEndNode);
		}
	}
}
