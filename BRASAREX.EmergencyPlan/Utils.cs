/*
 * Builds the escape-route text for a position and opens a generated report. GetEscapeRoutes splits
 * the position's escapeway ribs into main and reserve groups, lists their names and estimates a
 * walking time for each group. The TimeToExit overloads do this by walking the rib chain from the
 * end chosen by FirstEndNode and summing per-segment times from worker speeds.
 * GenerateAndDownloadReport asks for a target file, has EmergencyReportService write the report
 * there and opens the file with its associated program.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using BRASAREX.EmergencyPlan.UI.Accidents.Services.Reports;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Annotations;
using Microsoft.Win32;

namespace BRASAREX.EmergencyPlan
{
    public static class Utils
    {
        /// <summary>
        /// Walks ribs in list order; a rib is taken along its direction when the current node is
        /// its FromNode, then the current node moves to the rib's other end. For example, with A
        /// (n1→n2) and B (n3→n2) starting at n1, A is walked along and the current node becomes n2;
        /// B is walked against and it becomes n3. An empty list gives 0.
        /// </summary>
        private static double TimeToExit(IReadOnlyList<IRib> ribs)
        {
            var summ = 0d;
            var startNode = FirstEndNode(ribs);
            foreach (var rib in ribs)
            {
                summ += TimeToExit(rib, startNode == rib.FromNode);
                startNode = startNode == rib.FromNode ? rib.ToNode : rib.FromNode;
            }

            return summ;
        }

        /// <summary>
        ///     Время выхода на поверхность по участку.
        /// </summary>
        private static double TimeToExit(IRib rib, bool alongRib)
        {
            if (rib == null)
                throw new ArgumentNullException(nameof(rib));
            // Each segment adds its real length divided by the worker speed times 60, with the dip
            // negated when walking against the rib; e.g. length 120 at speed 2 adds 1.
            return rib.Segments.Sum(segment =>
                segment.RealLength() / (RegulationsService.Default.WorkerSpeed(segment.Dip * (alongRib ? 1 : -1)) * 60));
        }

        /// <summary>
        ///     Возвращает первый узел, с которого начинается исследуемый маршрут.
        /// </summary>
        private static IRibEndNode FirstEndNode(IReadOnlyList<IRib> ribs)
        {
            // With two or more ribs, the walk starts at the end of the first rib away from the
            // second: FromNode if its ToNode touches the second rib, otherwise ToNode. One rib
            // starts at FromNode; no ribs gives null.
            if (ribs.Count() > 1)
            {
                var firstRib = ribs[0];
                var secondRib = ribs[1];
                if (firstRib.ToNode.IsConnectedTo(secondRib))
                    return firstRib.FromNode;
                return firstRib.ToNode;
            }

            if (ribs.Count() == 1)
                return ribs.First().FromNode;
            return null;
        }

        public static string GetEscapeRoutes(INode firstNode, string oldEscapeRoutes)
        {
            // Links whose rib is not in the scene are dropped, and the rest are ordered by the
            // distance from each rib's FromNode to the position; TimeToExit walks the ribs in this
            // order.
            var items = PositionProperties.Escapeways(firstNode).Select(l => new
            {
                Link = l,
                Rib = IoC.Scene.Rib(l.RibId)
            }).Where(l => l.Rib != null).OrderBy(l => l.Rib.FromNode.Location.DistanceTo(firstNode.Location)).ToList();

            // The flags are tested separately, so a link with both set appears in both groups.
            var mainEscaperoutes = items.Where(l => l.Link.IsMain).ToList();
            var reserveEscaperoutes = items.Where(l => l.Link.IsReserve).ToList();

            var mainEscaperoutesRibs = mainEscaperoutes.Select(s => s.Rib).ToList();
            var reserveEscaperoutesRibs = reserveEscaperoutes.Select(s => s.Rib).ToList();

            SmartCollection<RibPositionRelationVM> items1 = new SmartCollection<RibPositionRelationVM>();
            SmartCollection<RibPositionRelationVM> items2 = new SmartCollection<RibPositionRelationVM>();
            foreach (var item in mainEscaperoutes)
                items1.Add(new EscapewayPositionRelationVM(RibPositionRelationVM.Modes.Ribs, item.Rib,
                               firstNode, item.Link, false)
                           {
                               PositionRibs = mainEscaperoutesRibs
                           }
                );

            foreach (var item in reserveEscaperoutes)
                items2.Add(new EscapewayPositionRelationVM(RibPositionRelationVM.Modes.Ribs, item.Rib,
                               firstNode, item.Link, true)
                           {
                               PositionRibs = reserveEscaperoutesRibs
                           }
                );

            // Names are listed only when the position's name is non-blank and equals the view
            // model's PositionNumber; rib names are trimmed, blanks skipped and duplicates
            // removed. The time below still covers every rib of the group.
            var mainNames = items1
                .Where(w => !String.IsNullOrEmpty(PositionProperties.Name(firstNode).Trim()) &&
                            w.PositionNumber.Equals(PositionProperties.Name(firstNode)))
                .Select(s => s.Rib.Name.Trim()).Where(c => !String.IsNullOrEmpty(c)).Distinct().ToList();
            var reserveNames = items2
                .Where(w => !String.IsNullOrEmpty(PositionProperties.Name(firstNode).Trim()) &&
                            w.PositionNumber.Equals(PositionProperties.Name(firstNode)))
                .Select(s => s.Rib.Name.Trim()).Where(c => !String.IsNullOrEmpty(c)).Distinct().ToList();

            var langIsEng = IoC.LanguageIsEnglish;
            string mainNamesWithTime = "";
            string reserveNamesWithTime = "";
            if (mainNames.Any())
            {
                // Rounded to whole minutes with banker's rounding: 2.5 becomes 2 and 3.5 becomes
                // 4.
                var summTime = Math.Round(TimeToExit(mainEscaperoutesRibs), 0, MidpointRounding.ToEven) +
                               (langIsEng ? " min" : " мин");
                mainNamesWithTime = (langIsEng ? "Main: " : "Основной: ") + string.Join(", ", mainNames) + " (" +
                                    summTime + ")\n";
            }

            if (reserveNames.Any())
            {
                var summTime = Math.Round(TimeToExit(reserveEscaperoutesRibs), 0, MidpointRounding.ToEven) +
                               (langIsEng ? " min" : " мин");
                reserveNamesWithTime = (langIsEng ? "Reserve: " : "Запасной: ") + string.Join(", ", reserveNames) + " (" +
                                       summTime + ")\n";
            }

            // Existing text gets a newline before the new lines, e.g. "X" becomes "X\nMain: A, B
            // (5 min)\n". If neither group has names, the result is the old text plus that
            // newline.
            if (!string.IsNullOrEmpty(oldEscapeRoutes))
                oldEscapeRoutes += "\n";
            return oldEscapeRoutes + mainNamesWithTime + reserveNamesWithTime;
        }

        public static void GenerateAndDownloadReport([CanBeNull] INode position, bool isOldFormat = false)
        {
            var sfd = new SaveFileDialog
            {
                Filter = "Word|*.docx|All|*.*",
                FilterIndex = 0
            };

            // A cancelled dialog or an empty file name stops before any report is written.
            if (sfd.ShowDialog() != true)
                return;

            if (string.IsNullOrEmpty(sfd.FileName))
                return;
            EmergencyReportService.CreateReport(sfd.FileName, position, isOldFormat);

            var path = sfd.FileName;
            if (string.IsNullOrEmpty(path))
                return;
            // The file is opened through the shell only if it exists after CreateReport.
            if (!File.Exists(path))
                return;
            new Process
            {
                StartInfo = new ProcessStartInfo(path) { UseShellExecute = true }
            }.Start();
        }
    }
}
