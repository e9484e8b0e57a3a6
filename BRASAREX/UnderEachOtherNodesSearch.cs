/*
 * Finds ribs drawn on top of one another. Every pair of scene ribs is compared once: the from
 * nodes and to nodes must match in X, Y and elevation within 0.01, the segment counts must be
 * equal, and each pair of segment midpoints must lie within 1.5 in X and Y. The ids of both ribs
 * in each matching pair are collected, duplicate ids are removed, and the matching ribs are
 * returned. The display name and description come from a DisplayUnderEachOtherNodesMode instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    public class UnderEachOtherNodesSearch : ISearchQuery
    {
        /// <summary>
        /// The _mode.
        /// </summary>
        private DisplayUnderEachOtherNodesMode _mode = new DisplayUnderEachOtherNodesMode();

        /// <summary>
        /// Gets the display name.
        /// </summary>
        public string DisplayName => _mode.DisplayName;

        /// <summary>
        /// Gets the description.
        /// </summary>
        public string Description => _mode.Description;

        /// <summary>
        /// Gets category (usually plugin name).
        /// </summary>
        public string Category => IoC.LanguageIsEnglish
            ? "Common"
            : "Общее";

        public double CategoryOrderIndex => 1;

        public IList<ITextSearchable> Search()
        {
            var outList = new List<ITextSearchable>();

            var ribs = IoC.Scene.Ribs().ToList();
            // Item2–Item4 hold the from node's X, Y and elevation, and Item5–Item7 hold the same
            // values for the to node.
            var ribData = ribs.Select(rib => Tuple.Create(rib.Id, rib.FromNode.Location.X, rib.FromNode.Location.Y, rib.FromNode.Elevation, rib.ToNode.Location.X, rib.ToNode.Location.Y, rib.ToNode.Elevation)).ToList();
            List<Guid> doubleRibsId = new List<Guid>();
            for (int i = 0; i < ribData.Count; i++)
            {
                var d1 = ribData[i];
                // Starting j at i + 1 checks each unordered pair once and never compares a rib
                // with itself.
                for (int j = i + 1; j < ribData.Count; j++)
                {
                    var d2 = ribData[j];
                    // A from node is compared only with a from node, so a rib running the opposite
                    // way between the same nodes does not match.
                    if (Math.Abs(d1.Item2 - d2.Item2) < 0.01 &&
                        Math.Abs(d1.Item3 - d2.Item3) < 0.01 &&
                        Math.Abs(d1.Item4 - d2.Item4) < 0.01 &&
                        Math.Abs(d1.Item5 - d2.Item5) < 0.01 &&
                        Math.Abs(d1.Item6 - d2.Item6) < 0.01 &&
                        Math.Abs(d1.Item7 - d2.Item7) < 0.01)
                    {
                        var rib1 = ribs.FirstOrDefault(f => f.Id == d1.Item1);
                        var rib2 = ribs.FirstOrDefault(f => f.Id == d2.Item1);
                        if (rib1 != null && rib2 != null)
                        {
                            if (rib1.Segments.Count == rib2.Segments.Count)
                            {
                                bool isOnTheOther = true;
                                for (int k = 0; k < rib1.Segments.Count; k++)
                                {
                                    var r1 = rib1.Segments[k];
                                    var r2 = rib2.Segments[k];
                                    // Segments are compared by index. For example, midpoint X
                                    // values of 10.0 and 11.4 pass, but 10.0 and 11.5 end the
                                    // check.
                                    if (Math.Abs(r1.MiddlePoint.X - r2.MiddlePoint.X) >= 1.5 || Math.Abs(r1.MiddlePoint.Y - r2.MiddlePoint.Y) >= 1.5)
                                    {
                                        isOnTheOther = false;
                                        break;
                                    }
                                }
                                if (isOnTheOther)
                                {
                                    doubleRibsId.Add(d1.Item1);
                                    doubleRibsId.Add(d2.Item1);
                                }
                            }
                        }
                    }
                }
            }

            // A rib that overlaps several others is added once per match, so Distinct keeps each
            // id only once.
            doubleRibsId = doubleRibsId.Distinct().ToList();

            // Results follow the order of Ribs(), not the order of matches.
            outList.AddRange(ribs.Where(f => doubleRibsId.Contains(f.Id)));
            
            return outList;
        }
    }
}
