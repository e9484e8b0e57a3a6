/*
 * Search query that lists every rib item whose template has the station property but which
 * RibItemProperties does not report as used.
 */
using BRASAREX.WelmeRen.Common;
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX.EmergencyPlan
{
    internal class NotUsedStationsSearch : ISearchQuery
    {
        private DisplayNotUsedStationsMode _mode = new DisplayNotUsedStationsMode();

        public string DisplayName => _mode.DisplayName;
        public string Description => _mode.Description;
        public string Category => IoC.LanguageIsEnglish ? "Accidents" : "Аварии";
        public double CategoryOrderIndex => 2;

        public IList<ITextSearchable> Search()
        {
            // Turns on the not-used stations display mode as a side effect.
            // StationVisibilityTemplate then shows unused stations, so the results are visible on
            // the scene.
            IoC.Scene.EnableDisplayMode(DisplayNotUsedStationsMode.ModeId);

            List<ITextSearchable> res = new List<ITextSearchable>();
            var ribItems = IoC.Scene.RibItems().ToList();
            for (int j = ribItems.Count, i = 0; i < j; i++)
            {
                var ribItem = ribItems[i];
                if (ribItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsStationProperty) && !RibItemProperties.StationIsUsed(ribItem))
                {
                    res.Add(ribItem);
                }
            }
            return res;
        }
    }
}
