/*
 * Search query listing the station rib items used in calculation, with its name and description
 * taken from the matching display mode. Running it turns that mode on, so the stations it finds
 * are also drawn with the blue marker.
 */
using System.Collections.Generic;
using System.Linq;

using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.VentSurvey
{
	internal class UsedStationsSearch : ISearchQuery
	{
		private readonly DisplayStationsUsedInCalculationMode _mode = new DisplayStationsUsedInCalculationMode();

		#region Implementation of ISearchQuery

		public string DisplayName    => _mode.DisplayName;
		public string Description    => _mode.Description;
		public string Category       => IoC.LanguageIsEnglish ? "Ventilation" : "Вентиляция";
		public double CategoryOrderIndex => 3;

		public IList<ITextSearchable> Search()
		{
			// The mode is enabled before filtering, so it stays on even if no station matches.
			IoC.Scene.EnableDisplayMode(DisplayStationsUsedInCalculationMode.ModeId);
			return IoC.Scene.RibItems()
				.Where(i => i.Template.HasPropertyEnabled(RibItemTemplateBase.IsStationProperty))
				.Where(i => StationProperties.StationIsUsedInCalculation(i))
				.Cast<ITextSearchable>()
				.ToList();
		}

		#endregion
	}
}
