/*
 * Defines the ventilation category of scene search queries. An abstract base fixes the localized
 * category name and the sort index 3. Each concrete query scans all ribs, rib items or rib end
 * nodes and keeps those that a template or property predicate flags. Display name and description
 * come from a display-mode instance held by each query. Most queries switch on their display mode
 * by id before scanning, while WrongPressureDeltasSearch does not.
 */
using System.Collections.Generic;
using System.Linq;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Subclasses supply only the two texts and the scan, so every query reports the same category
    /// and order value.
    /// </summary>
    abstract class VentilationSearch : ISearchQuery
    {
        public abstract string DisplayName { get; }
        public abstract string Description { get; }

        /// <summary>
        /// Computed on each read, so the current language flag is used every time.
        /// </summary>
        public string Category => IoC.LanguageIsEnglish ? "Ventilation" : "Вентиляция";

        public double CategoryOrderIndex => 3d;
        public abstract IList<ITextSearchable> Search();
    }
    class TwoOrMoreStationsQuery : VentilationSearch
    {
        public override string DisplayName => _mode.DisplayName;

        public override string Description => _mode.Description;

        /// <summary>
        /// This instance only supplies the texts; the scene mode itself is enabled by id in Search.
        /// </summary>
        private DisplayRibsWithTwoStationsMode _mode = new DisplayRibsWithTwoStationsMode();
        public override IList<ITextSearchable> Search()
        {
            // Unlike the verification rules, searches scan all ribs, not only visible ones. They
            // return an empty list rather than null when nothing matches.
            IoC.Scene.EnableDisplayMode(DisplayRibsWithTwoStationsMode.StationModeId);
            List<ITextSearchable> result = new List<ITextSearchable>();
            // Copied into a list first so the scene enumeration runs once and index access is
            // possible.
            List<IRib> items = IoC.Scene.Ribs().ToList();
            for (int index = 0; index < items.Count; index++)
            {
                IRib rib = items[index];
                if (RibsWithTwoStationsTemplate.RibWithTwoOrMoreStations(rib))
                {
                    result.Add(rib);
                }
            }
            return result;
        }
    }
    class WrongAirflowArrowsSearch:VentilationSearch
    {
        public override string DisplayName => _mode.DisplayName;

        public override string Description => _mode.Description;

        private DisplayWrongAirflowArrowsMode _mode = new DisplayWrongAirflowArrowsMode();
        public override IList<ITextSearchable> Search()
        {
            // Scans rib items rather than ribs; each item is tested by WrongAirFlowArrowTemplate.
            IoC.Scene.EnableDisplayMode(DisplayWrongAirflowArrowsMode.AirflowArrowDisplayModeId);
            List<ITextSearchable> result = new List<ITextSearchable>();
            List<IRibItem> items = IoC.Scene.RibItems().ToList();
            for (int index = 0; index < items.Count; index++)
            {
                IRibItem ribItem = items[index];
                if (WrongAirFlowArrowTemplate.AirflowArrowIsWrong(ribItem))
                {
                    result.Add(ribItem);
                }
            }
            return result;
        }
    }
    class WrongFansSearch : VentilationSearch
    {
        public override string DisplayName => _mode.DisplayName;

        public override string Description => _mode.Description;

        private DisplayWrongFansMode _mode = new DisplayWrongFansMode();
        public override IList<ITextSearchable> Search()
        {
            // Enables the fan mode and then keeps rib items that WrongFanPreRenderTemplate reports
            // as not working properly.
            IoC.Scene.EnableDisplayMode(DisplayWrongFansMode.FansDisplayModeId);
            List<ITextSearchable> result = new List<ITextSearchable>();
            List<IRibItem> items = IoC.Scene.RibItems().ToList();
            for (int index = 0; index < items.Count; index++)
            {
                IRibItem ribItem = items[index];
                if (WrongFanPreRenderTemplate.FanIsNotWorkingProperly(ribItem))
                {
                    result.Add(ribItem);
                }
            }
            return result;
        }
    }
    class WrongPressureDeltasSearch : VentilationSearch
    {
        public override string DisplayName => _mode.DisplayName;

        public override string Description => _mode.Description;

        private DisplayRibsWithNotCoordinatedPressureAndQMode _mode = new DisplayRibsWithNotCoordinatedPressureAndQMode();
        public override IList<ITextSearchable> Search()
        {
            // No display mode is enabled here. Ribs are tested through
            // RibProperties.HasWrongMeasuredAirPDelta rather than through a template.
            List<ITextSearchable> result = new List<ITextSearchable>();
            List<IRib> items = IoC.Scene.Ribs().ToList();
            for (int index = 0; index < items.Count; index++)
            {
                IRib rib = items[index];
                if (RibProperties.HasWrongMeasuredAirPDelta(rib))
                {
                    result.Add(rib);
                }
            }
            return result;
        }
    }

    class WrongVentSurveyQsSearch:VentilationSearch
    {
        public override string DisplayName => _mode.DisplayName;

        public override string Description => _mode.Description;

        private DisplayWrongVentSurveyQsMode _mode = new DisplayWrongVentSurveyQsMode();
        public override IList<ITextSearchable> Search()
        {
            // Enables the node mode and then scans rib end nodes, keeping those
            // WrongVentSurveyQPostRenderTemplate reports as not balanced.
            IoC.Scene.EnableDisplayMode(DisplayWrongVentSurveyQsMode.DisplayRibEndNodeModeId);
            List<ITextSearchable> result = new List<ITextSearchable>();
            List<IRibEndNode> items = IoC.Scene.RibEndNodes().ToList();
            for (int index = 0; index < items.Count; index++)
            {
                IRibEndNode ribItem = items[index];
                if (WrongVentSurveyQPostRenderTemplate.IsNotBalanced(ribItem))
                {
                    result.Add(ribItem);
                }
            }
            return result;
        }
    }
}
