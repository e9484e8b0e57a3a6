/*
 * Search queries under a shared heat category that scan the scene and return the elements failing
 * a heat check. The rib query collects ribs whose air temperature delta is not correct. The
 * end-node query first turns on the scene's end-node display mode, then collects rib end nodes
 * with a wrong air temperature. Both keep a display mode instance only for its name and
 * description.
 */
using System.Collections.Generic;
using System.Linq;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    abstract class HeatSearch : ISearchQuery
    {
        public abstract string DisplayName { get; }

        public abstract string Description { get; }

        public string Category
        {
            get { return IoC.LanguageIsEnglish ? "Heat" : "Теплофизика"; }
        }

        public double CategoryOrderIndex
        {
            get { return 4; }
        }

        public abstract IList<ITextSearchable> Search();
    }

    class WrongAirTDeltaSearch : HeatSearch
    {
        public override string DisplayName { get { return _mode.DisplayName; } }
        public override string Description { get { return _mode.Description; } }

        private DisplayRibsWithWrongAirTDeltaMode _mode = new DisplayRibsWithWrongAirTDeltaMode();

        public override IList<ITextSearchable> Search()
        {
            var result = new List<ITextSearchable>();

            // The ribs are copied into a list before the scan. An empty scene yields an empty
            // result, not null.
            var ribs = IoC.Scene.Ribs().ToList();
            for (int i = 0; i < ribs.Count; i++)
            {
                var rib = ribs[i];
                if (!RibHeatProperties.AirTDeltaIsCorrect(rib))
                    result.Add(rib);
            }

            return result;
        }
    }

    class WrongAirTSearch : HeatSearch
    {
        public override string DisplayName { get { return _mode.DisplayName; } }
        public override string Description { get { return _mode.Description; } }

        private DisplayRibEndNodesWithWrongAirTMode _mode = new DisplayRibEndNodesWithWrongAirTMode();

        public override IList<ITextSearchable> Search()
        {
            // Every search run switches this display mode on, even when nothing is found.
            IoC.Scene.EnableDisplayMode(DisplayRibEndNodesWithWrongAirTMode.DisplayRibEndNodeModeId);

            var result = new List<ITextSearchable>();

            var endNodes = IoC.Scene.RibEndNodes().ToList();
            for (int i = 0; i < endNodes.Count; i++)
            {
                var endNode = endNodes[i];
                if (RibEndNodeWithWrongAirTTemplate.AirTIsWrong(endNode))
                    result.Add(endNode);
            }

            return result;
        }
    }
}
