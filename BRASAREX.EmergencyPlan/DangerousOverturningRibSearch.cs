/*
 * Search query that returns the ribs the fire-resistance analysis reports as dangerous for
 * overturning. It takes its name and description from the matching display mode and sits under the
 * accidents category.
 */
using BRASAREX.WelmeRen.Common;
using System.Collections.Generic;

namespace BRASAREX.EmergencyPlan
{
    internal class DangerousOverturningRibSearch : ISearchQuery
    {
        private readonly DisplayDangerousOverturningRibsMode _mode = new DisplayDangerousOverturningRibsMode();

        public string DisplayName => _mode.DisplayName;
        public string Description => _mode.Description;
        public string Category => IoC.LanguageIsEnglish ? "Accidents" : "Аварии";
        public double CategoryOrderIndex => 2;

        public IList<ITextSearchable> Search()
        {
            // The analysis result is added to a new list, so callers can change the returned list
            // freely.
            var ribs = FireResistanceAnalysisTask.DangerousOverturningRibs();

            var res = new List<ITextSearchable>();
            
            res.AddRange(ribs);
            return res;
        }
    }
}
