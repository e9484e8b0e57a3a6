/*
 * Shows a rib's measured air quantity as indicator "Q", in air quantity units, at order 13 in the
 * heat group. It appears when its scene display mode is on or the rib carries its Id. The value
 * comes from RibHeatProperties.TSurveyQ.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.Heat
{
	class RibTSurveyAirQIndicator : RibQuantityIndicator
	{
		public override Guid Id => IdValue;
		public readonly Guid IdValue = new Guid("8cdf0400-4ad5-4998-bbf0-29723e7c633e");
		public override Guid QuantityId => AirQQuantity.IdValue;
		public override String DisplayName =>
			IoC.LanguageIsEnglish ? "Measured air quantity" : "Фактический расход воздуха";

		public override String GroupName => IoC.Language.Text(CommonUITextModule.HeatId);
		public override double GroupIndex => 4;
		public override double OrderIndex => 13;

		public override String ShortDisplayName => "Q";

		public override bool IsDisplayed(IRib rib)
		{
			if (rib == null) throw new ArgumentNullException(nameof(rib));
			// The scene mode shows it on every rib; otherwise only ribs that carry this indicator
			// show it.
			if (IoC.Scene.HasDisplayModeEnabled(DisplayRibTSurveyAirQMode.ModeId)) return true;
			return rib.HasIndicator(IdValue);
		}

		public override object Value(IRib rib)
		{
			if (rib == null) throw new ArgumentNullException(nameof(rib));
			return RibHeatProperties.TSurveyQ(rib);
		}
	}
}
