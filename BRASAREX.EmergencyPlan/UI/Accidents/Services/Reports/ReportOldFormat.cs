/*
 * Writes a Word document holding one table, either for a single given position or for every
 * position visible in the scheme. Each position adds its measure rows from
 * ReportNewFormat.PrepareTableData and then a row for people's exit paths. It also adds one row
 * per rescue-department route, with blank lines for handwriting and issue and receipt signature
 * lines. Rows are built by ReportNewFormat.GenerateRow with a fixed cell width, and any failure
 * while writing is shown in a message box.
 */
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using BRASAREX.WelmeRen.Common;
using JustificationValues = DocumentFormat.OpenXml.Wordprocessing.JustificationValues;

namespace BRASAREX.EmergencyPlan.UI.Accidents.Services.Reports
{
    using Table = DocumentFormat.OpenXml.Wordprocessing.Table;
    using Document = DocumentFormat.OpenXml.Wordprocessing.Document;

    /// <summary>
    /// The report as one table: a position's measures with their executors, the exit paths of the people
    /// and the routes of the rescue departments, with the same texts as <see cref="ReportNewFormat"/>.
    /// </summary>
    public class ReportOldFormat : Report
    {
        /// <summary>
        /// With pct units measured in fiftieths of a percent, 1666 is about a third of the table
        /// width, giving one share to each of the three columns.
        /// </summary>
        private const string CellWidth = "1666";

        /// <summary>
        /// Without a position every position of the visible scheme is written (the plan's export).
        /// </summary>
        public static void PopulateReport(string fileName, INode position = null)
        {
            // Visible position nodes are mapped to their main position and de-duplicated, so nodes
            // that share a main position yield one entry. Names are sorted with
            // AlphaNumericComparer, so, for example, position 2 comes before 10.
            var positions = position != null
                ? new List<INode> { position }
                : IoC.Scene.VisibleNodes().Where(n => n.IsPosition()).Select(n => n.MainPosition()).Distinct()
                    .OrderBy(n => PositionProperties.Name(n), new AlphaNumericComparer()).ToList();
            try
            {
                using (var wordDocument = WordprocessingDocument.Create(fileName, WordprocessingDocumentType.Document))
                {
                    var mainPart = wordDocument.AddMainDocumentPart();
                    mainPart.Document = new Document();
                    // A pct width of 5000 stretches the table to the full page width.
                    var table = new Table(new TableProperties(new TableWidth { Width = "5000", Type = TableWidthUnitValues.Pct }));
                    table.Append(Row(JustificationValues.Center, "Позиция",
                        "Мероприятия по спасению людей и ликвидации аварии",
                        "Ответственный исполнитель за выполнение мероприятий"));
                    foreach (var node in positions)
                    {
                        // Позиция: номер и описание в первой строке её мероприятий
                        var name = $"Позиция № {PositionProperties.Name(node)}\n{PositionProperties.Description(node).Replace("\n", "")}";
                        var measures = ReportNewFormat.PrepareTableData(node);
                        // A position without measures still gets one row with placeholder cells,
                        // so its name is written.
                        if (measures.Count == 0) measures.Add(new List<string> { EmptyValue, EmptyValue });
                        foreach (var measure in measures)
                        {
                            table.Append(Row(JustificationValues.Left, name, measure[0], measure[1]));
                            // Only the first measure row carries the position name; later rows
                            // leave the first column blank.
                            name = string.Empty;
                        }

                        // Пути выхода людей
                        var paths = PositionProperties.AccidentPaths(node);
                        table.Append(Row(JustificationValues.Left, string.Empty,
                            "Пути и время выхода людей:\n" + (string.IsNullOrEmpty(paths) ? EmptyValue : paths), EmptyValue));

                        // Маршруты горноспасательных отделений: строки для записей от руки, маршрут, подписи
                        var blankLines = string.Join("\n", Enumerable.Repeat(ShortLine, LinesCount));
                        // A null route list is treated as empty.
                        foreach (var route in node.GetRoutes() ?? new List<RouteSettings>())
                        {
                            table.Append(Row(JustificationValues.Left, string.Empty,
                                $"{GetDepartmentName(route)}\n{blankLines}\n{route.Route}",
                                $"Задание выдал: {ShortLine}\nЗадание получил: {ShortLine}"));
                        }
                    }

                    mainPart.Document.Append(new Body(table, new SectionProperties()));
                    mainPart.Document.Save();
                }
            }
            catch (System.Exception exception)
            {
                // Errors, including a failure to create the file, are only reported to the user,
                // and the method returns normally either way.
                IoC.MessageBox.ShowError(exception.Message);
            }
        }

        private static TableRow Row(JustificationValues justification, params string[] cells)
        {
            return ReportNewFormat.GenerateRow(cells.ToList(), justification, CellWidth, TableWidthUnitValues.Pct);
        }
    }
}
