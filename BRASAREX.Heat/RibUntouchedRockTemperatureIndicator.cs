/*
 * Shows a rib's virgin rock temperature as indicator "Tr", using the air temperature quantity for
 * units, at order 12 in the heat group. It is displayed when its scene display mode is on or the
 * rib carries its Id. The value comes from RibHeatProperties.VirginRockT.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.Heat
{
	class RibUntouchedRockTemperatureIndicator : RibQuantityIndicator
	{
		public override Guid Id => IdValue;
		public readonly Guid IdValue = new Guid("67cd1088-5e00-4fdb-bcc2-772fcc99c27b");
		public override Guid QuantityId => AirTemperatureQuantity.IdValue;
		public override String DisplayName =>
			IoC.LanguageIsEnglish ? "Virgin rock temperature" : "Температура нетронутой породы";

		public override String GroupName => IoC.Language.Text(CommonUITextModule.HeatId);
		public override double GroupIndex => 4;
		public override double OrderIndex => 12;

		public override String ShortDisplayName => "Tr";

		public override bool IsDisplayed(IRib rib)
		{
			if (rib == null) throw new ArgumentNullException(nameof(rib));
			// The scene mode shows it on every rib; otherwise only ribs that carry this indicator
			// show it.
			if (IoC.Scene.HasDisplayModeEnabled(DisplayRibUntouchedRockTemperatureMode.ModeId)) return true;
			return rib.HasIndicator(IdValue);
		}

		public override object Value(IRib rib)
		{
			if (rib == null) throw new ArgumentNullException(nameof(rib));
			return RibHeatProperties.VirginRockT(rib);
		}
	}
}
