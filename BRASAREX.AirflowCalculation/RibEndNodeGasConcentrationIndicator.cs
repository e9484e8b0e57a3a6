/*
 * End-node indicator that shows the calculated gas concentration, labelled C and placed in the
 * heat group. Both methods throw ArgumentNullException when given a null node.
 */
namespace BRASAREX.AirflowCalculation
{
	using BRASAREX.AirflowProperties;
	using BRASAREX.WelmeRen.Common;
	using System;

	internal class RibEndNodeGasConcentrationIndicator : RibEndNodeQuantityIndicator
	{
		public readonly Guid IdValue = new Guid("fb2be479-5c31-4f52-9323-3dee6c8d4fec");

		public override Guid Id => IdValue;

		public override Guid QuantityId => GasConcentrationQuantity.IdValue;

		public override string DisplayName => IoC.LanguageIsEnglish ? "Calculated gas concentration" : "Вычисленная концентрация газа";

		public override string GroupName => IoC.Language.Text(CommonUITextModule.HeatId);

		public override double GroupIndex => 4.0;

		public override double OrderIndex => 8.0;

		public override string ShortDisplayName => "C";

		public override bool IsDisplayed(IRibEndNode ribEndNode)
		{
			if (ribEndNode == null)
			{
				throw new ArgumentNullException("ribEndNode");
			}
			// Enabling the gas concentration display mode shows the value on every end node.
			// Without that mode, the value shows only on nodes that carry this indicator id.
			return IoC.Scene.HasDisplayModeEnabled(DisplayRibEndNodeGasConcentrationMode.ModeId) || ribEndNode.HasIndicator(IdValue);
		}

		public override object Value(IRibEndNode ribEndNode)
		{
			if (ribEndNode == null)
			{
				throw new ArgumentNullException("ribEndNode");
			}
			// The value is read from the end node's heat properties; nothing is computed here.
			return RibEndNodeHeatProperties.GasConcentration(ribEndNode);
		}
	}
}
