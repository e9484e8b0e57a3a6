/*
 * Indicator showing the air quantity at a station, for rib items whose template marks them as
 * stations. It is displayed on any item while the station Q display mode is on, and otherwise only
 * on items that carry this indicator's id. Its value comes from the station Q calculation.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.VentSurvey
{
	internal class StationQIndicator : RibItemQuantityIndicator
	{
		/// <summary>
		/// Unlike the static IdValue on the commands, this is an instance field, so each indicator
		/// object builds its own Guid from the same string.
		/// </summary>
		public readonly Guid IdValue = new Guid("5c7d36c5-9d2e-42aa-a8fe-174b9ddd992c");

		#region Overrides of SceneObjectIndicatorBase

		public override Guid         Id          => IdValue;
		public override Guid         QuantityId  => AirQQuantity.IdValue;
		public override string       DisplayName => IoC.LanguageIsEnglish ? "Air quantity at a station" : "Расход воздуха на станции";
		public override string       GroupName   => IoC.Language.Text(CommonUITextModule.VentilationInputDataId);
		public override double       GroupIndex  => 1;
		public override double       OrderIndex  => 2;
		public override string       ShortDisplayName  => "Q";
		public override bool IsApplicable(IRibItem ribItem)
		{
			if (ribItem == null)
				throw new ArgumentNullException(nameof(ribItem));

			return ribItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsStationProperty);
		}
		public override bool IsDisplayed(IRibItem ribItem)
		{
			if (ribItem == null)
				throw new ArgumentNullException(nameof(ribItem));

			// The scene-wide mode overrides the per-item choice: with it on, every item asked
			// returns true.
			if (IoC.Scene.HasDisplayModeEnabled(DisplayStationQMode.ModeId))
				return true;

			return ribItem.HasIndicator(IdValue);
		}
		
		
		/// <inheritdoc />
		public override object Value(IRibItem ribItem)
		{
			if (ribItem == null)
				throw new ArgumentNullException(nameof(ribItem));

			// The result is returned as it comes from the calculation, which may include a missing
			// value.
			return StationProperties.CalculateStationQ(ribItem);
		}

		#endregion
	}
}
