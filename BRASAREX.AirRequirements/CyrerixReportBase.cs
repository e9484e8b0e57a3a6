/*
 * Base class for the Cyrerix Word reports. It keeps one set of thin cell borders and fills a
 * template table with rows grouped by mine level. CreateTableGroupedByLevels finds the table by
 * its position in the document and goes through every level section in name order. For each level
 * that has matching child sections, it appends a header row merged across the full width, followed
 * by one row per child from the caller's row builder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    using Table = DocumentFormat.OpenXml.Wordprocessing.Table;

    internal abstract class CyrerixReportBase: ReportGenerator
    {
        public bool UseWaitingForm => true;

        /// <summary>
        /// Built once in the constructor with thin lines on all four sides. It is shared by every
        /// cell the derived reports create.
        /// </summary>
        protected TableCellBorders CellBorders { get; }

        protected CyrerixReportBase()
        {
            CellBorders = new TableCellBorders(new LeftBorder { Val = BorderValues.BasicThinLines },
                new BottomBorder { Val = BorderValues.BasicThinLines },
                new TopBorder { Val = BorderValues.BasicThinLines },
                new RightBorder { Val = BorderValues.BasicThinLines });
        }

        /// <summary>
        /// tableIndex counts tables in document order, as Descendants returns them. allSections,
        /// when given, limits the rows to sections with those ids.
        /// </summary>
        protected void CreateTableGroupedByLevels(DocumentFormat.OpenXml.Wordprocessing.Document document, int tableIndex, int columnCount, MineSectionTypes childSectionType, Func<MineSection, TableRow> rowCreator,
            IList<MineSection> allSections = null)
        {
            Table table = null;
            var tables = document.Descendants<Table>();
            table = tables.ElementAt(tableIndex);
            if (table == null) return;

            // Levels are sorted by parent name and then by their own name. A null parent name
            // sorts before any text.
            List<MineSection> mineSections = IoC.MineSections.Sections.Where(s => MineSectionProps.MineSectionType(s) == MineSectionTypes.Level).OrderBy(s => s.Parent()?.DisplayName).ThenBy(s => s.DisplayName).ToList();

            TableCellProperties cellPropertiesOriginal = new((TableCellBorders)CellBorders.Clone(), new TableCellVerticalAlignment { Val = TableVerticalAlignmentValues.Center });
            for (int l = 0; l < mineSections.Count; l++)
            {
                MineSection level = mineSections[l];
                // All descendants of the level are searched, not only its direct children. With
                // allSections null, every section of the requested type is kept.
                List<MineSection> workAreas = level.AllChildSections().Where(s => MineSectionProps.MineSectionType(s) == childSectionType && (allSections == null || allSections.Any(ss => ss.Id == s.Id))).OrderBy(s => s.Parent()?.DisplayName).ThenBy(s => s.DisplayName).ToList();
                // A level with no matching sections gets no header row at all.
                if (!workAreas.Any()) continue;

                TableRow levelRow = new();
                // Cloned for each cell because an Open XML element can have only one parent, so
                // one properties object cannot be appended to several cells.
                TableCellProperties levelCellProperties = (TableCellProperties)cellPropertiesOriginal.Clone();
                levelCellProperties.Append(new HorizontalMerge { Val = MergedCellValues.Restart });
                TableCell cellLevelName = level.DisplayName.CreateTableCell(levelCellProperties, JustificationValues.Center);
                levelRow.Append(cellLevelName);
                // The cells after the first continue the merge begun by the name cell. For
                // example, columnCount 4 gives one name cell and three continuation cells, so the
                // level name spans all four columns.
                for (int c = 0; c < columnCount - 1; c++)
                {
                    TableCellProperties nextLevelCellProperties = (TableCellProperties)cellPropertiesOriginal.Clone();
                    nextLevelCellProperties.Append(new HorizontalMerge { Val = MergedCellValues.Continue });
                    TableCell nextLevelCell = "".CreateTableCell(nextLevelCellProperties);
                    levelRow.Append(nextLevelCell);
                }
                table.Append(levelRow);

                for (int t = 0; t < workAreas.Count; t++)
                {
                    MineSection workArea = workAreas[t];
                    var row = rowCreator(workArea);
                    // The row builder returns null to leave a section out of the table.
                    if (row != null)
                        table.Append(row);
                }
            }
        }
    }
}
