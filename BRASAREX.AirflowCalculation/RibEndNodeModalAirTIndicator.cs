/*
 * End-node indicator that shows the calculated air temperature, labelled T. Within the heat group
 * it sorts before the gas concentration indicator (order 2 versus 8). A null node throws
 * ArgumentNullException.
 */
namespace BRASAREX.AirflowCalculation
{
	using BRASAREX.AirflowProperties;
	using BRASAREX.WelmeRen.Common;
	using System;

	internal class RibEndNodeModalAirTIndicator : RibEndNodeQuantityIndicator
	{
		public readonly Guid IdValue = new Guid("5241bee0-9860-422b-a523-7caebf4d89ef");

		public override Guid Id => IdValue;

		public override Guid QuantityId => AirTemperatureQuantity.IdValue;

		public override string DisplayName => IoC.LanguageIsEnglish ? "Calculated air temperature" : "Вычисленная температура воздуха";

		public override string GroupName => IoC.Language.Text(CommonUITextModule.HeatId);

		public override double GroupIndex => 4.0;

		public override double OrderIndex => 2.0;

		public override string ShortDisplayName => "T";

		public override bool IsDisplayed(IRibEndNode ribEndNode)
		{
			if (ribEndNode == null)
			{
				throw new ArgumentNullException("ribEndNode");
			}
			// The modal temperature display mode forces this indicator onto every end node.
			// Otherwise it shows only where the node carries this indicator id.
			if (IoC.Scene.HasDisplayModeEnabled(DisplayRibModalTMode.ModeId))
			{
				return true;
			}
			return ribEndNode.HasIndicator(IdValue);
		}

		public override object Value(IRibEndNode ribEndNode)
		{
			if (ribEndNode == null)
			{
				throw new ArgumentNullException("ribEndNode");
			}
			// This reads the same airflow stability temperature that the rib temperature gradient
			// template uses for coloring, so the labels match the colors.
			return RibEndNodeProperties.GetAirflowStabilityCalculatedTemperature(ribEndNode);
		}
	}
}
