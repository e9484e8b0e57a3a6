/*
 * Supplies the station air temperature indicator for rib items whose template enables the station
 * property. Its value is the item's last recorded air temperature measurement. It is displayed
 * when DisplayStationTMode is enabled on the scene, or otherwise when the item carries this
 * indicator itself.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.Heat
{
	internal class StationTIndicator : RibItemQuantityIndicator
	{
		public readonly Guid IdValue = new Guid( "dd8e16b2-e423-4624-ae53-34a6f8a94928" );

		public override Guid Id => IdValue;

		public override Guid QuantityId => AirTemperatureQuantity.IdValue;

		public override string DisplayName => IoC.LanguageIsEnglish ? "Air temperature at a station" : "Температура воздуха на станции";

		public override string GroupName => IoC.Language.Text( CommonUITextModule.VentilationInputDataId );

		public override double GroupIndex => 1;

		public override double OrderIndex => 3;

		public override string ShortDisplayName => "T";

		public override bool IsApplicable( IRibItem ribItem )
		{
			if ( ribItem == null )
				throw new ArgumentNullException( "ribItem" );

			return ribItem.Template.HasPropertyEnabled( RibItemTemplateBase.IsStationProperty );
		}

		public override bool IsDisplayed( IRibItem ribItem )
		{
			if ( ribItem == null )
				throw new ArgumentNullException( "ribItem" );

			// While the station display mode is enabled, this returns true for any non-null item,
			// whatever indicators the item has.
			if ( IoC.Scene.HasDisplayModeEnabled( DisplayStationTMode.ModeId ) )
				return true;

			return ribItem.HasIndicator( IdValue );
		}

		public override object Value( IRibItem ribItem )
		{
			if ( ribItem == null )
				throw new ArgumentNullException( "ribItem" );

			var lastAirT = IoC.Measurements.LastMeasurement( ribItem.Id, AirTemperatureQuantity.IdValue );

			// An item with no air temperature measurement yields null rather than zero, so callers
			// can tell a missing reading from a reading of 0.
			return lastAirT == null ? ( double? )null : lastAirT.Temperature();
		}
	}
}
