/*
 * Defines the pressure-difference indicator for ribs, placed in the pipes group at order 3 with
 * the short label dP. It is visible when the delta-P display mode is on or when the rib carries
 * this indicator's id. Its value is computed on every call by RibProperties.CalculatePipeDeltaP.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.PipeProperties;

namespace BRASAREX.PipeCalculation
{
	internal class PipeDeltaPIndicator : RibQuantityIndicator
	{
		public readonly Guid IdValue = new Guid("427DA318-BC52-4120-9838-C3C134714629");

		public override Guid Id => IdValue;

		public override Guid QuantityId => PipePressureQuantity.IdValue;

		public override string DisplayName
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
				{
					return "Перепад давления";
				}
				return "Delta pressure";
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

		public override double OrderIndex => 3.0;

		public override string ShortDisplayName => "dP";

		public override bool IsDisplayed(IRib rib)
		{
			if (rib == null)
			{
				throw new ArgumentNullException("rib");
			}
			if (IoC.Scene.HasDisplayModeEnabled(DisplayPipeDeltaPMode.ModeId))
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
			// Ribs without a water pipe return null and nothing is calculated for them; for the
			// others the value is a new calculation, not a stored field.
			if (!RibProperties.HasWaterPipe(rib))
			{
				return null;
			}
			return RibProperties.CalculatePipeDeltaP(rib);
		}
	}
}
