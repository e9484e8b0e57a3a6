/*
 * Shows a rib's time-based heat exchange factor as indicator "K", at order 11 in heat group 4. It
 * uses the same rock heat transfer factor quantity for units as the wall factor. It is shown when
 * its scene display mode is on or the rib carries its Id, and its value comes from
 * RibHeatProperties.CalculateNonStationaryFactor.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;


namespace BRASAREX.Heat
{
	class RibNonStationaryHeatFactorIndicator : RibQuantityIndicator
	{
		public override Guid Id => IdValue;
		public readonly Guid IdValue = new Guid("58885d47-70b6-404a-bf33-2bbf0c5ccc74");
		public override Guid QuantityId => RockHeatTransferFactorQuantity.IdValue;
		public override String DisplayName =>
			IoC.LanguageIsEnglish ? "Time-based heat transfer factor" : "Коэф-т нестационарного теплообмена";

		public override String GroupName => IoC.Language.Text(CommonUITextModule.HeatId);
		public override double GroupIndex => 4;
		public override double OrderIndex => 11;

		public override String ShortDisplayName => "K";

		public override bool IsDisplayed(IRib rib)
		{
			if (rib == null) throw new ArgumentNullException(nameof(rib));
			// Checking the mode first lets a rib without this indicator still show it while the
			// mode is on.
			if (IoC.Scene.HasDisplayModeEnabled(DisplayRibNonStationaryHeatFactorMode.ModeId)) return true;
			return rib.HasIndicator(IdValue);
		}

		public override object Value(IRib rib)
		{
			if (rib == null) throw new ArgumentNullException(nameof(rib));
			return RibHeatProperties.CalculateNonStationaryFactor(rib);
		}
	}
}
