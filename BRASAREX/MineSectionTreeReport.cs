/*
 * Exports the whole mine-section tree to a single Excel sheet. The header row has a section-name
 * column followed by one column for each applicable indicator, sorted by OrderIndex. The body is
 * filled depth-first: top-level sections and then the children of each section, each level sorted
 * by display name. Each block of child rows is grouped as an outline under its parent's row. When
 * at least one indicator exists, the used range is then turned into an Excel table. Indicators are
 * queried again at each step, so the header and body columns line up only while the set of
 * applicable indicators stays the same during generation.
 */
using ClosedXML.Excel;
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using Ninject;

namespace BRASAREX
{
    internal class MineSectionTreeReport : IMineSectionReport
    {
        #region IReport Members

        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                {
                    return "Mine section tree with indicators";
                }

                return "Дерево участков рудника с индикаторами";
            }
        }

        public double OrderIndex => 1;

        public string FileFilter
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                {
                    return "Excel files|*.xlsx";
                }

                return "Файлы Excel|*.xlsx";
            }
        }

        /// <summary>
        /// Resolves every bound indicator on each call, keeps only the applicable ones and sorts
        /// them by OrderIndex. Columns from 2 onward follow this order.
        /// </summary>
        private IEnumerable<IMineSectionIndicator> Indicators()
        {
            return from i in IoC.Default.GetAll<IMineSectionIndicator>()
                where i.IsApplicable
                orderby i.OrderIndex
                select i;
        }

        private void FormatHeaderCell(IXLCell cell, string cellText,
            double cellWidth, double cellHeight, string commentStr = null)
        {
            cell.Style.Alignment.SetWrapText();
            cell.Style.Font.Bold = true;
            cell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            cell.Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;
            cell.Value = cellText;

            // An indicator's DisplayName becomes a hover comment on its header cell. A null or
            // empty comment adds no comment at all.
            if (!string.IsNullOrEmpty(commentStr))
            {
                cell.Comment.AddText(commentStr);
                cell.Comment.Style.Size.SetAutomaticSize();
            }

            // These set the width of the entire column and the height of the entire row, not only
            // of this cell.
            cell.WorksheetColumn().Width = cellWidth;
            cell.WorksheetRow().Height = cellHeight;
        }

        private int CreateTableHeaders(IXLWorksheet worksheet)
        {
            const int nameColumnWidth = 60;
            const int columnWidth = 10;
            const int rowHeight = 20;
            const int headerRowIndex = 1;

            worksheet.Row(headerRowIndex).Height = 65;

            IXLCell sectionNameHeaderCell = worksheet.Cell(headerRowIndex, 1);
            string sectionNameCellText;
            if (IoC.LanguageIsEnglish)
            {
                sectionNameCellText = "Section name";
            }
            else
            {
                sectionNameCellText = "Название участка";
            }

            FormatHeaderCell(sectionNameHeaderCell, sectionNameCellText,
                nameColumnWidth, rowHeight);

            int columnIndex = 2;

            foreach (IMineSectionIndicator indicator in Indicators())
            {
                IXLCell indicatorHeaderCell = worksheet.Cell(headerRowIndex, columnIndex);
                FormatHeaderCell(indicatorHeaderCell, indicator.ColumnHeader,
                    columnWidth, rowHeight, indicator.DisplayName);

                columnIndex++;
            }

            // Returns 2, the first body row, which sits directly below the single header row.
            return 2;
        }

        /// <summary>
        /// Top-level sections are those without a ParentId, sorted by DisplayName. Each recursive
        /// call returns the next free row, and that row becomes the start for the next top-level
        /// tree.
        /// </summary>
        private int CreateTableBody(IXLWorksheet worksheet, int rowIndex)
        {
            foreach (MineSection topLevelSection in (from s in IoC.MineSections.Sections
                                                     where !s.ParentId.HasValue
                                                     orderby s.DisplayName
                                                     select s).ToList())
            {
                rowIndex = CreateTableBody(topLevelSection, worksheet, rowIndex);
            }

            return rowIndex;
        }

        private void FormatBodyCell(IXLCell cell,
            object cellValue, XLDataType cellType = XLDataType.Number)
        {
            cell.DataType = cellType;
            cell.Value = cellValue;
        }

        /// <summary>
        /// Writes the section's row and then its children recursively, and returns the row after
        /// the last one written. For example, a section at row 2 with two childless children writes
        /// rows 2, 3 and 4, groups rows 3 to 4 and returns 5.
        /// </summary>
        private int CreateTableBody(MineSection mineSection, IXLWorksheet worksheet, int rowIndex)
        {
            IXLCell sectionNameCell = worksheet.Cell(rowIndex, 1);
            FormatBodyCell(sectionNameCell,
                mineSection.DisplayName, XLDataType.Text);
            int columnIndex = 2;

            foreach (IMineSectionIndicator indicator in Indicators())
            {
                IXLCell dataBodyCell = worksheet.Cell(rowIndex, columnIndex);
                // Each indicator's ValueStr result is written with the Number data type. The
                // section name in column 1 is written as Text.
                FormatBodyCell(dataBodyCell, indicator.ValueStr(mineSection));

                columnIndex++;
            }

            rowIndex++;
            int firstRowIndex = rowIndex;

            foreach (MineSection childSection in
                (from s in mineSection.ChildSections orderby s.DisplayName select s))
            {
                rowIndex = CreateTableBody(childSection, worksheet, rowIndex);
            }

            if (mineSection.ChildSections.Any())
            {
                // Only the child rows are grouped, which leaves the parent's row visible as the
                // heading of its collapsible block.
                worksheet.Rows(firstRowIndex, rowIndex - 1).Group();
            }

            return rowIndex;
        }

        /// <summary>
        /// rowCount is the number of body rows. The range covers the header row plus those rows,
        /// and the name column plus one column per indicator. With three sections and two
        /// indicators it spans A1 to C4.
        /// </summary>
        private void FormatDataAsTable(IXLWorksheet worksheet, int rowCount)
        {
            int indicatorCount = Indicators().Count();

            // With no indicators, the data is left as plain cells and no table is created.
            if (indicatorCount > 0)
            {
                IXLRange dataRange = worksheet.Range(1, 1,
                    rowCount + 1, indicatorCount + 1);
                dataRange.CreateTable();
            }
        }

        /// <summary>
        /// Every section qualifies for this report.
        /// </summary>
        public bool IsApplicable(MineSection section)
        {
            return true;
        }

        public bool UseWaitingForm => true;

        /// <summary>
        /// The section argument is not read, so the whole tree is always exported. A null fileName
        /// throws, and otherwise the method returns true after SaveAs.
        /// </summary>
        public bool Generate(string fileName, MineSection section = null)
        {
            if (fileName is null)
            {
                throw new ArgumentNullException("fileName");
            }

            var workbook = new XLWorkbook();

            string sheetName;
            if (IoC.LanguageIsEnglish)
            {
                sheetName = "Mine section tree";
            }
            else
            {
                sheetName = "Дерево участков рудника";
            }

            IXLWorksheet worksheet = workbook.Worksheets.Add(sheetName);

            int rowIndex = CreateTableHeaders(worksheet);
            rowIndex = CreateTableBody(worksheet, rowIndex);

            // The body starts at row 2, so subtracting 2 from the next free row gives the number
            // of body rows. For example, 5 gives 3.
            FormatDataAsTable(worksheet, rowIndex - 2);

            workbook.SaveAs(fileName);

            return true;
        }

        public bool CanBeConfigured => false;

        public void Configure()
        {

        }

        #endregion

        public object ShowSubWindow()
        {
            return null;
        }
    }
}
