/*
 * Builds, for a selected node, its relations to ribs (hazard location, main and reserve
 * escapeways, rescue routes) as PositionRelationsType items, and a text label with exit times
 * along the paths found from it. GetPositionRelations dispatches on the relation kind to one of
 * the Populate methods. Each Populate method resolves the linked rib ids through IoC.Scene, drops
 * ids that do not resolve, and orders the rest by distance from the node.
 * CalcExitTimeForPathsInPosition joins three text sections. Each section runs a path search, names
 * the paths through PreparePathString and times them with an algorithm held in a static field that
 * every call shares.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BRASAREX.EmergencyPlan.Enums;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan.Services
{
    //Сервис отвечает за определение связей для выделенного выработочного пространства
    public class PositionRelationsService
    {
        /// <summary>
        /// Created on the first call to CalculateExitTime and reused for every later time
        /// calculation.
        /// </summary>
        private static ViewExitTimeAlgorithm _exitTimeAlgorithm;

        /// <summary>
        /// Returns an empty list when the relation type matches none of the four cases.
        /// </summary>
        public static IEnumerable<PositionRelationsType> GetPositionRelations(INode position, PositionRelationTypes relationType)
        {
            var result = new List<PositionRelationsType>();
            switch (relationType)
            {
                case PositionRelationTypes.PositionRibs:
                    result = PopulateHazardLocation(position);
                    break;

                case PositionRelationTypes.MainEscapeway:
                    result = PopulateEscapeways(position, false);
                    break;

                case PositionRelationTypes.ReserveEscapeway:
                    result = PopulateEscapeways(position, true);
                    break;

                case PositionRelationTypes.RescueRoutes:
                    result = PopulateRescueRoutes(position);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Joins the names of the path's ribs that have one. If no rib has a name, it falls back to
        /// the rib numbers, and if none has a number either, to a fixed localized message, so the
        /// result is never empty. For example, ribs named "A", "" and "B" give "A, B".
        /// </summary>
        public static string PreparePathString(ErPath item)
        {
            var inPathRibs = string.Join(", ", (from w in item.Ribs where !string.IsNullOrEmpty(w.Name) select w).Select(s => s.Name).ToArray()); // названия выработок
            if (string.IsNullOrEmpty(inPathRibs)) 
            { 
                inPathRibs = string.Join(", ",
                    (from w in item.Ribs where !string.IsNullOrEmpty(w.Number) select w).Select(s => s.Number)
                    .ToArray()); // номера выработок
            }
            if (string.IsNullOrEmpty(inPathRibs))
            {
                inPathRibs = IoC.LanguageIsEnglish ? "the path contains no named airways" : "путь не содержит именованных выработок";
            }
            return inPathRibs;

        }

        /// <summary>
        /// подготовка текста со временем выхода по путям
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        public static TextLabel CalcExitTimeForPathsInPosition(INode position)
        {
            // A section whose search finds no paths adds an empty string, so null is returned only
            // when all three searches find nothing.
            var strToVisualize = string.Empty;
            strToVisualize += PrepareTextForMainEscapeway(position);
            strToVisualize += PrepareTextForReserveEscapeway(position);
            strToVisualize += PrepareTextForRescueRoutes(position);
            if (string.IsNullOrEmpty(strToVisualize))
                return null;
            var positionRadius = PositionProperties.Radius(position);
            var text = new TextLabel(strToVisualize, 7);
            // The label is placed at the node before its size is measured through Perimeter. It is
            // then shifted right and down by its own width and height, so a 40×20 label for a node
            // at (100,100) ends up at (140,120).
            text.Location = new Point(position.Location.X, position.Location.Y);
            Size sizeOfText = text.Perimeter().Size;
            text.Location = new Point(position.Location.X + sizeOfText.Width, position.Location.Y + sizeOfText.Height);
            return text;
        }
        /// <summary>
        /// Подготовка текста со временем движения по основным путям эвакуации
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        private static string PrepareTextForMainEscapeway(INode position)
        {
            var result = string.Empty;
            // The search is seeded with an empty path marked as not reserve, and findPaths.Paths
            // is read after FindPathsEscapeWays has run.
            var findPaths = new ErPathSelectionTask(position, new EscapewayPath(new IRib[0]) {IsReserve = false});
            findPaths.FindPathsEscapeWays();
            var pathsFormatter = new ErPathsFormatter(findPaths.Paths.ToArray());
            // When there are no paths the section is empty, so not even its header is written.
            if (pathsFormatter.Paths.Count <= 0)
                return result;
            result = string.Empty;
            // Numbering starts at 1 and advances only when a path line is actually written.
            var number_of_escapeway = 1;
            result += (IoC.LanguageIsEnglish ? "Main escapeways" : "Основные эвакуационные пути:") + "\r\n";
            foreach (var item in pathsFormatter.Paths)
            {
                var inPathRibs = PositionRelationsService.PreparePathString(item); // названия выработок
                if (string.IsNullOrEmpty(inPathRibs))
                    continue;
                // The time is computed over the path's ribs starting from its first end node. It
                // is shown rounded to whole minutes with Math.Round's round-half-to-even rule, so
                // 12.6 shows as 13 and 12.5 as 12.
                var time = CalculateExitTime(item.Ribs.ToArray(), item.FirstEndNode);
                result += (IoC.LanguageIsEnglish ? "Path " : "Путь ") +
                          String.Format("{0} - ", number_of_escapeway++) +
                           Math.Round(time) + (IoC.LanguageIsEnglish ? " min." : " мин.") + "\r\n";
            }
            return result;
        }
        /// <summary>
        /// Подготовка текста со временем движения по резервным путям эвакуации
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        private static string PrepareTextForReserveEscapeway(INode position)
        {
            var result = string.Empty;
            // Works like the main section, except that the seed path is marked reserve and
            // FindPathsReserveEscapeWays runs the search.
            var findPaths = new ErPathSelectionTask(position, new EscapewayPath(new IRib[0]) { IsReserve = true });
            findPaths.FindPathsReserveEscapeWays();
            var pathsFormatter = new ErPathsFormatter(findPaths.Paths.ToArray());
            if (pathsFormatter.Paths.Count <= 0)
                return result;
            result = string.Empty;
            var number_of_escapeway = 1;
            result += (IoC.LanguageIsEnglish ? "Reserve escapeways" : "Запасные эвакуационные пути:") + "\r\n";
            foreach (var item in pathsFormatter.Paths)
            {
                var inPathRibs = PositionRelationsService.PreparePathString(item); // названия выработок
                if (string.IsNullOrEmpty(inPathRibs))
                    continue;
                var time = CalculateExitTime(item.Ribs.ToArray(), item.FirstEndNode);
                result += (IoC.LanguageIsEnglish ? String.Format("Path {0} - ", number_of_escapeway++) : String.Format("Путь {0} - ", number_of_escapeway++)) +
                           Math.Round(time) + (IoC.LanguageIsEnglish ? " min." : " мин.") + "\r\n";
            }
            return result;
        }
        /// <summary>
        /// Подготовка текста со временем движения по путям подхода спасателей
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        private static string PrepareTextForRescueRoutes(INode position)
        {
            var result = string.Empty;
            // The seed path is flagged as a rescue route, and FindRescueRoutesPaths fills the
            // results.
            var findPaths = new ErPathSelectionTask(position, new EscapewayPath(new IRib[0]) { IsRescueRoutes = true });
            findPaths.FindRescueRoutesPaths();
            var pathsFormatter = new ErPathsFormatter(findPaths.Paths.ToArray());
            if (pathsFormatter.Paths.Count <= 0)
                return result;
            result = string.Empty;
            result += (IoC.LanguageIsEnglish ? "Rescue routes" : "Пути подхода спасателей:") + "\r\n";
 
            // Party names come from the raw search results. Each distinct name gets its own
            // heading, and its path numbering restarts at 1.
            var groups = (from s in findPaths.Paths select s.PartyName).Distinct().ToArray();
            for (int i = 0; i < groups.Length; i++)
            {
                var group = groups[i];
                var number_of_escapeway = 1;
                result += (IoC.LanguageIsEnglish ? "Group " + group + ":" : "Группа " + group + ":") + "\r\n";
                // Lists the formatter's paths that belong to this party, in the formatter's order.
                foreach (var item in pathsFormatter.Paths.Where(w => w.PartyName.Equals(group)))
                {
                    var inPathRibs = PositionRelationsService.PreparePathString(item); // названия выработок
                    if (string.IsNullOrEmpty(inPathRibs))
                        continue;
                    var time = CalculateExitTime(item.Ribs.ToArray(), item.FirstEndNode);
                    result += (IoC.LanguageIsEnglish ? String.Format("Path {0} - ", number_of_escapeway++) : String.Format("Путь {0} - ", number_of_escapeway++)) +
                               Math.Round(time) + (IoC.LanguageIsEnglish ? " min." : " мин.") + "\r\n";
                }
            }
            return result;
        }

        private static double CalculateExitTime(IRib[] ribs, IRibEndNode firstEndNode)
        {
            // Builds the shared algorithm, with a new RegulationsService, only when it does not
            // exist yet.
            if (_exitTimeAlgorithm == null)
            {
                _exitTimeAlgorithm = new ViewExitTimeAlgorithm(new RegulationsService());
            }
            return _exitTimeAlgorithm.PathTimeInSelectedRibs(ribs, firstEndNode);
        }

        /// <summary>
        /// Заполение источников опасностей (привязки к выработочному пространству)
        /// </summary>
        /// <param name="position"></param>
        private static List<PositionRelationsType> PopulateHazardLocation(INode position)
        {
            // Each rib link is resolved to a scene rib by id. Links whose rib is not found are
            // dropped, and the rest are ordered by the distance from the rib's FromNode to the
            // node.
            var positionRelations = PositionProperties.Ribs(position).Select(l => new
            {
                PositionRib = l,
                l.RibId,
                Rib = IoC.Scene.Rib(l.RibId)
            }).Where(l => l.Rib != null).OrderBy(l => l.Rib.FromNode.Location.DistanceTo(position.Location)).ToArray();

            // Every resulting item receives this same full ordered rib list, not just its own rib.
            var ribs = positionRelations.Select(s => s.Rib).ToList();
            // Links with a position colour come first, then those without, and each group keeps
            // the distance order. For example, an uncoloured link at distance 5 and a coloured one
            // at distance 8 yield the coloured link first.
            var result = positionRelations.Where(l => l.PositionRib.HasPositionColor).Select(link => new PositionRelationsType
            {
                Ribs = ribs,
                PositionRelation = new PositionLocationRelationVM(RibPositionRelationVM.Modes.Ribs, link.Rib, position, link.PositionRib)
            }).ToList();
            result.AddRange(positionRelations.Where(l => !l.PositionRib.HasPositionColor).Select(link => new PositionRelationsType
            {
                Ribs = ribs,
                PositionRelation = new PositionLocationRelationVM(RibPositionRelationVM.Modes.Ribs, link.Rib, position, link.PositionRib)
            }));
            return result;
        }

        /// <summary>
        /// Заполение данных о путях эвакуации( привязка к путям эвакуации)
        /// </summary>
        /// <param name="position"></param>
        /// <param name="isReserve"></param>
        private static List<PositionRelationsType> PopulateEscapeways(INode position, bool isReserve)
        {
            var positionRelations = PositionProperties.Escapeways(position).Select(l => new
            {
                PositionEscapeway = l,
                l.RibId,
                Rib = IoC.Scene.Rib(l.RibId)
            }).Where(l => l.Rib != null).OrderBy(l => l.Rib.FromNode.Location.DistanceTo(position.Location)).ToList();

            // Filtering by IsMain or IsReserve happens after ordering, so ribs holds only the
            // links of the requested kind, still in distance order.
            if (!isReserve)
            {
                positionRelations = positionRelations.Where(l => l.PositionEscapeway.IsMain).ToList();
            }
            else
            {
                positionRelations = positionRelations.Where(l => l.PositionEscapeway.IsReserve).ToList();
            }

            var ribs = positionRelations.Select(s => s.Rib).ToList();

            // Each view model is given the isReserve flag along with its link and rib.
            return positionRelations.Select(link => new PositionRelationsType
            {
                Ribs = ribs,
                Escapeway = new EscapewayPositionRelationVM(RibPositionRelationVM.Modes.Ribs, link.Rib, position,
                    link.PositionEscapeway, isReserve)
            }).ToList();
        }


        /// <summary>
        /// Заполение данных о путях подхода( привязка к пути подхода)
        /// </summary>
        /// <param name="position"></param>
        private static List<PositionRelationsType> PopulateRescueRoutes(INode position)
        {
            // Links at equal distance are ordered by rescue party id.
            var positionRelations = PositionProperties.RescueRoutes(position).Select(l => new
            {
                PositionRescueRoute = l,
                l.RibId,
                Rib = IoC.Scene.Rib(l.RibId)
            }).Where(l => l.Rib != null).OrderBy(l => l.Rib.FromNode.Location.DistanceTo(position.Location)).ThenBy(l => l.PositionRescueRoute.RescuePartyId).ToArray();

            // As with the other relation kinds, every item shares this whole ordered rib list.
            var ribs = positionRelations.Select(s => s.Rib).ToList();

            return positionRelations.Select(link => new PositionRelationsType
            {
                Ribs = ribs,
                RescueRoute = new RescueRoutePositionRelationVM(RibPositionRelationVM.Modes.Ribs, link.Rib, position,
                    link.PositionRescueRoute)
            }).ToList();
        }
    }

    /// <summary>
    /// Holds one relation. Which of the three view model properties is set depends on the Populate
    /// method that produced it: rescue routes set RescueRoute, escapeways set Escapeway, and hazard
    /// locations set PositionRelation. Ribs holds the whole ordered rib list of that query.
    /// </summary>
    public class PositionRelationsType
    {
        public RescueRoutePositionRelationVM RescueRoute { get; set; }

        public EscapewayPositionRelationVM Escapeway { get; set; }

        public PositionLocationRelationVM PositionRelation { get; set; }

        public List<IRib> Ribs { get; set; }
    }
}
