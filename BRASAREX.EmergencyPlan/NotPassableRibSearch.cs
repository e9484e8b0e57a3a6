/*
 * Search query that returns every rib of the current scene that
 * NotPassableRibTemplate.RibIsNotPassable reports as not passable, listed under the accidents
 * category.
 */
using BRASAREX.WelmeRen.Common;
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX.EmergencyPlan
{
    internal class NotPassableRibSearch : ISearchQuery
    {
        private DisplayNotPassableRibsMode _mode = new DisplayNotPassableRibsMode();
        public string DisplayName => _mode.DisplayName;
        public string Description => _mode.Description;
        public string Category => IoC.LanguageIsEnglish ? "Accidents" : "Аварии";
        public double CategoryOrderIndex => 2;

        public IList<ITextSearchable> Search()
        {
            List<ITextSearchable> res = new List<ITextSearchable>();
            // The scene's ribs are turned into a list once and then tested in order. An empty
            // scene gives an empty result.
            var ribs = IoC.Scene.Ribs().ToList();
            for (int j = ribs.Count, i = 0; i < j; i++)
            {
                var rib = ribs[i];
                if (NotPassableRibTemplate.RibIsNotPassable(rib))
                {
                    res.Add(rib);
                }
            }
            return res;
        }
    }
}
