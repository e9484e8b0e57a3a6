/*
 * Supplies the water-pressure indicator for rib end nodes: a localized label, the pressure
 * quantity, group and ordering values, a visibility rule and the value read from the node. A node
 * shows it when the scene's P display mode is on or when the node carries this indicator's own id.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.PipeProperties;

namespace BRASAREX.PipeCalculation
{
	internal class CalculatedPIndicator : RibEndNodeQuantityIndicator
	{
		public readonly Guid IdValue = new Guid("0BCF5D8F-A0A5-4A78-9AC9-3742C313B82B");

		public override Guid Id => IdValue;

		public override Guid QuantityId => PipePressureQuantity.IdValue;

		public override string DisplayName
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
				{
					return "Давление воды";
				}
				return "Water pressure";
			}
		}

		public override string GroupName => IoC.Language.Text(CommonUITextModule.WaterPipesId);

		public override double GroupIndex => 6.0;

		public override double OrderIndex => 12.0;

		public override string ShortDisplayName => "P";

		public override bool IsDisplayed(IRibEndNode endNode)
		{
			if (endNode == null)
			{
				throw new ArgumentNullException("endNode");
			}
			if (IoC.Scene.HasDisplayModeEnabled(DisplayModelPMode.ModeId))
			{
				return true;
			}
			return ObjectWithIndicators.HasIndicator(endNode, IdValue);
		}

		public override object Value(IRibEndNode endNode)
		{
			if (endNode == null)
			{
				throw new ArgumentNullException("endNode");
			}
			// The result is the node's stored water pressure as read through RibEndNodeProperties;
			// nothing is calculated here.
			return RibEndNodeProperties.WaterP(endNode);
		}
	}
}
