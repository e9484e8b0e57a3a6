/*
 * Defines the water-flow indicator for ribs, placed in the pipes group at order 10 with the short
 * label Q and the common water-flow quantity. It shows when the water-flow display mode is on or
 * when the rib carries this id. A second scene mode controls the sign of the value it returns.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.PipeProperties;

namespace BRASAREX.PipeCalculation
{
	internal class PipeWaterFlowIndicator : RibQuantityIndicator
	{
		public readonly Guid IdValue = new Guid("8F91239C-AFBC-45A0-8B79-059F41C6996D");

		/// <summary>
		/// Id of the scene mode that Value checks; while that mode is enabled, flow is reported as
		/// a magnitude.
		/// </summary>
		public static readonly Guid DisplayFlowDirectionsModeModeId = new Guid("d15af2f9-86d1-4e87-b7af-58d4c205f96e");

		public override Guid Id => IdValue;

		public override Guid QuantityId => CommonWaterFlowQuantity.IdValue;

		public override string DisplayName
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
				{
					return "Расход воды";
				}
				return "Water flow";
			}
		}

		public override string GroupName
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
				{
					return "Водопровод";
				}
				return "Pipes";
			}
		}

		public override double GroupIndex => 10.0;

		public override double OrderIndex => 10.0;

		public override string ShortDisplayName => "Q";

		public override bool IsDisplayed(IRib rib)
		{
			if (rib == null)
			{
				throw new ArgumentNullException("rib");
			}
			if (IoC.Scene.HasDisplayModeEnabled(DisplayWaterFlowMode.ModeId))
			{
				return true;
			}
			return ObjectWithIndicators.HasIndicator(rib, IdValue);
		}

		public override object Value(IRib rib)
		{
			if (rib == null)
			{
				throw new ArgumentNullException("rib");
			}
			if (!RibProperties.HasWaterPipe(rib))
			{
				return null;
			}
			double val = RibProperties.WaterFlow(rib);
			// While flow directions are displayed the sign is dropped, so a flow of -2.5 is
			// returned as 2.5; otherwise negative values pass through unchanged.
			if (IoC.Scene.HasDisplayModeEnabled(DisplayFlowDirectionsModeModeId))
			{
				val = Math.Abs(val);
			}
			return val;
		}
	}
}
