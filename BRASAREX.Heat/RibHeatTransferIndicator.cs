/*
 * Shows a rib's wall heat transfer factor as indicator "A" in the heat group, in rock heat
 * transfer factor units. A rib shows it when the matching scene display mode is on or when the rib
 * carries this indicator's Id. The value comes from RibHeatProperties.HeatTransferFactor.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;


namespace BRASAREX.Heat
{
	class RibHeatTransferIndicator : RibQuantityIndicator
	{
		public override Guid Id => IdValue;
		public readonly Guid IdValue = new Guid("abc52aae-ab8c-4176-b414-e53353a6672c");
		public override Guid QuantityId => RockHeatTransferFactorQuantity.IdValue;
		public override String DisplayName =>
			IoC.LanguageIsEnglish ? "Heat transfer factor for walls" : "Коэф-т теплоотдачи у стенок";

		public override String GroupName => IoC.Language.Text(CommonUITextModule.HeatId);
		public override double GroupIndex => 4;
		public override double OrderIndex => 10;

		public override String ShortDisplayName => "A";

		public override bool IsDisplayed(IRib rib)
		{
			if (rib == null) throw new ArgumentNullException(nameof(rib));
			// The scene-wide mode shows the indicator on every rib, regardless of the per-rib
			// choice.
			if (IoC.Scene.HasDisplayModeEnabled(DisplayRibHeatTransferFactorMode.ModeId)) return true;
			return rib.HasIndicator(IdValue);
		}

		public override object Value(IRib rib)
		{
			if (rib == null) throw new ArgumentNullException(nameof(rib));
			return RibHeatProperties.HeatTransferFactor(rib);
		}
	}
}
