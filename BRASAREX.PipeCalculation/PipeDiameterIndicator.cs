/*
 * Defines the pipe-diameter indicator for ribs, placed in the pipes group at order 2 with the
 * short label D, and uses the pipe-diameter quantity. It appears when the pipe-diameters display
 * mode is on or when the rib holds this indicator's id.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.PipeProperties;

namespace BRASAREX.PipeCalculation
{
	internal class PipeDiameterIndicator : RibQuantityIndicator
	{
		public readonly Guid IdValue = new Guid("565B7B7C-D357-4042-82C2-7C1016745426");

		public override Guid Id => IdValue;

		public override Guid QuantityId => PipeDiameterQuantity.IdValue;

		public override string DisplayName
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
				{
					return "Диаметр трубы";
				}
				return "Pipe diameter";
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

		public override double OrderIndex => 2.0;

		public override string ShortDisplayName => "D";

		public override bool IsDisplayed(IRib rib)
		{
			if (rib == null)
			{
				throw new ArgumentNullException("rib");
			}
			if (IoC.Scene.HasDisplayModeEnabled(DisplayPipeDiametersMode.ModeId))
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
			// A rib with no water pipe returns null instead of a diameter, so callers must accept
			// null values.
			if (!RibProperties.HasWaterPipe(rib))
			{
				return null;
			}
			return RibProperties.PipeDiameter(rib);
		}
	}
}
