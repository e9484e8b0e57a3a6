/*
 * Shows the change in air temperature along a rib as indicator "dT", in air temperature difference
 * units, at order 15 in the heat group. It is displayed when its scene display mode is on or the
 * rib carries its Id. The value comes from RibHeatProperties.TSurveyAirTDelta.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.Heat
{
	class RibTSurveyAirTDeltaIndicator : RibQuantityIndicator
	{
		public override Guid Id => IdValue;
		public readonly Guid IdValue = new Guid("30b32241-a29b-43b1-8b2c-8106e62b6159");
		public override Guid QuantityId => AirTemperatureDeltaQuantity.IdValue;
		public override String DisplayName =>
			IoC.LanguageIsEnglish ? "Air temperature drop" : "Изменение температуры воздуха";

		public override String GroupName => IoC.Language.Text(CommonUITextModule.HeatId);
		public override double GroupIndex => 4;
		public override double OrderIndex => 15;

		public override String ShortDisplayName => "dT";

		public override bool IsDisplayed(IRib rib)
		{
			if (rib == null) throw new ArgumentNullException(nameof(rib));
			// The scene mode shows it on every rib; otherwise only ribs that carry this indicator
			// show it.
			if (IoC.Scene.HasDisplayModeEnabled(DisplayRibTSurveyAirTDeltaMode.ModeId)) return true;
			return rib.HasIndicator(IdValue);
		}

		public override object Value(IRib rib)
		{
			if (rib == null) throw new ArgumentNullException(nameof(rib));
			return RibHeatProperties.TSurveyAirTDelta(rib);
		}
	}
}
