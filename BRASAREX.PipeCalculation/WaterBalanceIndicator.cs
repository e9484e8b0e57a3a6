/*
 * Defines the water-flow-balance indicator for nodes, placed in the water-pipes group at order 9
 * with the short label Q and the water-flow quantity. Pipe joints never show it. Other nodes show
 * it when the water-balances display mode is on or when they carry this id, and the value is
 * recomputed on every call.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.PipeProperties;

namespace BRASAREX.PipeCalculation
{
	internal class WaterBalanceIndicator : RibEndNodeQuantityIndicator
	{
		public readonly Guid IdValue = new Guid("A211EFF2-1903-4BE1-A436-097D4FF6D567");

		public override Guid Id => IdValue;

		public override Guid QuantityId => WaterFlowQuantity.IdValue;

		public override string DisplayName
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
				{
					return "Баланс расходов воды";
				}
				return "Water flow balance";
			}
		}

		public override string GroupName => IoC.Language.Text(CommonUITextModule.WaterPipesId);

		public override double GroupIndex => 6.0;

		public override double OrderIndex => 9.0;

		public override string ShortDisplayName => "Q";

		public override bool IsDisplayed(IRibEndNode ribEndNode)
		{
			if (ribEndNode == null)
			{
				throw new ArgumentNullException("ribEndNode");
			}
			// The joint check runs before the mode check, so enabling the mode does not reveal
			// balances on joints.
			if (RibEndNodeProperties.NodeType(ribEndNode) == NodeTypes.PipeJoint)
			{
				return false;
			}
			if (IoC.Scene.HasDisplayModeEnabled(DisplayWaterBalancesMode.ModeId))
			{
				return true;
			}
			return ObjectWithIndicators.HasIndicator(ribEndNode, IdValue);
		}

		public override object Value(IRibEndNode ribEndNode)
		{
			if (ribEndNode == null)
			{
				throw new ArgumentNullException("ribEndNode");
			}
			// WaterShortageTemplate.HasWaterShortage uses the same calculation to compare the
			// balance against demand.
			return RibEndNodeProperties.CalculateWaterBalance(ribEndNode);
		}
	}
}
