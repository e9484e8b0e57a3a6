/*
 * Search query listing stations whose calculated Q deviates beyond tolerance. It uses
 * StationWithWrongQTemplate.StationHasWrongQ for the test and takes its name and description from
 * the wrong-Q display mode.
 */
using System.Collections.Generic;
using System.Linq;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentSurvey
{
	internal class WrongQsStationsSearch : ISearchQuery
	{
		private readonly DisplayStationsWithWrongQMode _mode = new DisplayStationsWithWrongQMode();

		#region Implementation of ISearchQuery

		public string DisplayName    => _mode.DisplayName;
		public string Description    => _mode.Description;
		public string Category       => IoC.LanguageIsEnglish ? "Ventilation" : "Вентиляция";
		public double CategoryOrderIndex => 3;

		public IList<ITextSearchable> Search()
		{
			// Enables the mode's StationModeId before filtering, so it stays on even when the
			// returned list is empty.
			IoC.Scene.EnableDisplayMode(DisplayStationsWithWrongQMode.StationModeId);
			return IoC.Scene.RibItems()
				.Where(i => i.Template.HasPropertyEnabled(RibItemTemplateBase.IsStationProperty))
				.Where(StationWithWrongQTemplate.StationHasWrongQ)
				.Cast<ITextSearchable>()
				.ToList();
		}

		#endregion
	}
}
