/*
 * Display mode, identified by fixed GUIDs, that shows model air quantities at measurement stations
 * and sits in the rib item indicators subcategory as an indicator mode.
 * StationModelQIndicator.IsDisplayed checks ModeId, so while this mode is enabled the model
 * quantity is shown on every station, whatever that station's own indicator flag says.
 */
namespace BRASAREX.VentSurvey
{
	using System;
	using BRASAREX.AirflowProperties;
	using BRASAREX.WelmeRen.Common;
	
	internal class DisplayModelAirQStationMode : FanModelDataDisplayMode
	{
		public static readonly Guid ModeId = new Guid("36398983-4a83-4edf-8157-b3da455b909c");
		public static readonly Guid ModeExclusiveTokenId = new Guid("1aa29dba-9e0e-44e8-ab5b-d335a06061bb");
		public override Guid Id { get { return ModeId; } }

		public override string DisplayName
		{
			get { return IoC.LanguageIsEnglish ? "Air quantity at stations" : "Расходы воздуха на замерных станциях"; }
		}
		public override string Description
		{
			get
			{
				return IoC.LanguageIsEnglish
								 ? "Display of model air quantity at stations."
								 : "Отображение модельных расходов воздуха на замерных станциях.";
			}
		}

		public override string SubCategoryName
		{
			get { return IoC.Language.Text(CommonUITextModule.RibItemIndicatorsId); }
		}

		public override Guid ExclusiveTokenId
		{
			get { return ModeExclusiveTokenId; }
		}
		public override bool IsForIndicator { get { return true; } }
	}
}
