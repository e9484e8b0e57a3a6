/*
 * Shows the last recorded relative humidity at a station rib item as indicator "RH", in the
 * ventilation input data group. IsApplicable limits it to items whose template enables the station
 * property. IsDisplayed shows it when its scene display mode is on or the item carries its Id.
 * Value reads the latest humidity measurement recorded for the item.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.Heat
{
	class StationHumidityIndicator : RibItemQuantityIndicator
	{
		public override Guid Id => IdValue;
		public readonly Guid IdValue = new Guid("6cf6f4fe-0734-4e29-aadd-46246322b2f4");
		public override Guid QuantityId => AirRelativeHumidityQuantity.IdValue;
		public override string DisplayName =>
			IoC.LanguageIsEnglish ? "Air humidity at a station" : "Влажность воздуха на станции";
		public override String GroupName => IoC.Language.Text(CommonUITextModule.VentilationInputDataId);
		public override double GroupIndex => 1;
		public override double OrderIndex => 4;

		public override String ShortDisplayName => "RH";

		public override bool IsApplicable(IRibItem ribItem)
		{
			if (ribItem == null) throw new ArgumentNullException(nameof(ribItem));
			// The item's template, through HasPropertyEnabled, decides whether the item counts as
			// a station.
			return ribItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsStationProperty);
		}

		public override bool IsDisplayed(IRibItem ribItem)
		{
			if (ribItem == null) throw new ArgumentNullException(nameof(ribItem));
			if (IoC.Scene.HasDisplayModeEnabled(DisplayStationHumidityMode.ModeId)) return true;
			return ribItem.HasIndicator(IdValue);
		}

		public override Object Value(IRibItem ribItem)
		{
			if (ribItem == null) throw new ArgumentNullException(nameof(ribItem));
			Measurement m = IoC.Measurements.LastMeasurement(ribItem.Id, AirRelativeHumidityQuantity.IdValue);
			// With no measurement recorded the value is null. The cast to double? gives both
			// branches of the conditional one shared type.
			return m == null ? (double?)null : MeasurementProps.RelativeHumidity(m);
		}
	}
}
