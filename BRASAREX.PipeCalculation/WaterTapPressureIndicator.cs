/*
 * Defines the node indicator for pressure in a fire tap, with the short label P_пк, placed at
 * order 13 in the water-pipes group and using the pressure quantity. Only consumer nodes can show
 * it. A consumer shows it when the water-tap pressure mode is on or when it carries this id, and
 * the value comes from RibEndNodeProperties.CalculateConsumerOutputPressure.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.PipeProperties;

namespace BRASAREX.PipeCalculation
{
	internal class WaterTapPressureIndicator : RibEndNodeQuantityIndicator
	{
		public readonly Guid IdValue = new Guid("49B51D79-2731-4077-9C86-FE127A507F35");

		public override Guid Id => IdValue;

		public override Guid QuantityId => PipePressureQuantity.IdValue;

		public override string DisplayName
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
				{
					return "Давление в пожарном кране";
				}
				return "Pressure in the fire tap";
			}
		}

		public override string GroupName => IoC.Language.Text(CommonUITextModule.WaterPipesId);

		public override double GroupIndex => 6.0;

		public override double OrderIndex => 13.0;

		public override string ShortDisplayName => "P_пк";

		public override bool IsDisplayed(IRibEndNode ribEndNode)
		{
			if (ribEndNode == null)
			{
				throw new ArgumentNullException("ribEndNode");
			}
			// Unlike the joint checks elsewhere, this rejects every node that is not a consumer.
			// The mode test is inverted, so the per-node id is the fallback.
			if (RibEndNodeProperties.NodeType(ribEndNode) != NodeTypes.Consumer)
			{
				return false;
			}
			if (!IoC.Scene.HasDisplayModeEnabled(DisplayWaterTapPressureMode.ModeId))
			{
				return ObjectWithIndicators.HasIndicator(ribEndNode, IdValue);
			}
			return true;
		}

		public override object Value(IRibEndNode ribEndNode)
		{
			if (ribEndNode == null)
			{
				throw new ArgumentNullException("ribEndNode");
			}
			return RibEndNodeProperties.CalculateConsumerOutputPressure(ribEndNode);
		}
	}
}
