/*
 * Defines a rib indicator labelled pressure drop, with the short name dPN, placed in the pipes
 * group at order 4 and using the pressure quantity. Visibility follows the natural-pressure
 * display mode or a per-rib indicator id. The value comes from
 * RibProperties.GetDifferentialPressure.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.PipeProperties;

namespace BRASAREX.PipeCalculation
{
	internal class PipePressureNaturalIndicator : RibQuantityIndicator
	{
		public readonly Guid IdValue = new Guid("7E1D332E-D6EE-4698-B27A-AD27D5A799A7");

		public override Guid Id => IdValue;

		public override Guid QuantityId => PipePressureQuantity.IdValue;

		public override string DisplayName
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
				{
					return "Падение давления";
				}
				return "Pressure drop";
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

		public override double OrderIndex => 4.0;

		public override string ShortDisplayName => "dPN";

		public override bool IsDisplayed(IRib rib)
		{
			if (rib == null)
			{
				throw new ArgumentNullException("rib");
			}
			if (IoC.Scene.HasDisplayModeEnabled(DisplayPressureNaturalMode.ModeId))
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
			// Returns null for ribs that lack a water pipe. This reads GetDifferentialPressure,
			// which is a different source from the CalculatePipeDeltaP call that the dP indicator
			// uses.
			if (!RibProperties.HasWaterPipe(rib))
			{
				return null;
			}
			return RibProperties.GetDifferentialPressure(rib);
		}
	}
}
