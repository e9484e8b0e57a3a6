/*
 * Builds an Excel sheet that lists the dead-end rib groups returned by DeadEndGroupsSearchService,
 * with one block per group. Generate checks the file name and then calls the inherited
 * Generate(string). PopulateReport fills an existing workbook: it writes a bold two-column header
 * in row 1, then a merged bold title row for each group, followed by one bordered row per rib.
 * Within a group, the distinct ribs adjacent to its pendant end nodes come first, then its passed
 * ribs. Every piece of text is chosen between Russian and English by IoC.LanguageIsEnglish.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Annotations;
using OfficeOpenXml;
using OfficeOpenXml.Style;

namespace BRASAREX.AirRequirements
{
    public sealed class DeadEndInoperativeRibsReport : ReportGenerator, IMineSectionReport
    {
        public string FileFilter
        {
            get
            {
                if (IoC.LanguageIsEnglish == false)
                {
                    return "Файлы Excel|*.xlsx";
                }
                return "Excel files|*.xlsx";
            }
        }

        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish == false)
                {
                    return "Список тупиковых недействующих выработок";
                }
                return "List of dead end inoperative ribs";
            }
        }

        /// <summary>
        /// Resource name of the template workbook, handed to the base ReportGenerator through this
        /// override.
        /// </summary>
        public override string ReportTemplateResourceName
        {
            get
            {
                return "BRASAREX.AirRequirements.deadEndInoperativeRib_byGroupsReport.xlsx";
            }
        }

        public double OrderIndex => 105;
        public bool IsApplicable(MineSection section)
            => true;
        public bool UseWaitingForm => false;
        public bool CanBeConfigured => false;

        /// <summary>
        /// Throws on a null file name before calling the inherited single-argument Generate, and
        /// passes its boolean result straight back.
        /// </summary>
        public bool Generate(string fileName, MineSection section)
        {
            if (fileName == null)
                throw new ArgumentNullException("fileName");
            return Generate(fileName);
        }

        protected override bool PopulateReport(string fileName)
        {
            // Opens the file already at fileName instead of creating a workbook. First() throws
            // InvalidOperationException when the workbook has no worksheets, so the file must hold
            // at least one sheet by the time this runs.
            ExcelPackage package = new ExcelPackage(new FileInfo(fileName));
            var worksheet = package.Workbook.Worksheets.First();

            worksheet.Name = IoC.LanguageIsEnglish ? "Dead-end inoperative ribs  groups" : "Группы тупиковых непроходимых выработок"; //задач имя странице

            worksheet.Column(1).Width = 60;
            worksheet.Column(2).Width = 40;

            string groupName = IoC.LanguageIsEnglish ? "Rib group" : "Группа выработок";

            var deadEndGroups = DeadEndGroupsSearchService.Default.GetAllSuitableDeadEndGroups();
            
            // rowCounter starts at 2 because SetTableHeader writes at rowNumber - 1. That puts the
            // column headings in row 1 and the first group title in row 2.
            int rowCounter = 2;
            // Numbers groups from 1 in the order the search service returns them. It only labels
            // the titles and never affects row positions.
            int groupsCounter = 1;

            //заголовки 
            SetTableHeader(worksheet, rowCounter);
            //основное заполнение
            foreach (var group in deadEndGroups)
            {
                //шапка группы
                worksheet.SetValue(rowCounter, 1, $"{groupName} {groupsCounter}");
                worksheet.Cells[rowCounter, 1].Style.Font.Bold = true;
                // Borders are set on both cells first, and then the two cells are merged so the
                // title spans both columns as one cell.
                SetBordersForCellsRange(worksheet.Cells[rowCounter, 1, rowCounter, 2]);
                worksheet.Cells[rowCounter, 1, rowCounter, 2].Merge = true;
                rowCounter++;
                //добавляем все смежные тупиковые выработки:
                List<IRib> adjacentRibsList = new List<IRib>(1024);
                foreach (var enItem in group.PendantEndNodes)
                {
                    adjacentRibsList.AddRange(enItem.AdjacentRibs);
                }

                // Two end nodes can share a rib, so Distinct (the default equality for IRib) keeps
                // one row per rib in first-seen order. Example: nodes with ribs {A, B} and {B, C}
                // give A, B, C on three rows.
                var adjacentRibs =
                    adjacentRibsList.Distinct().ToArray();

                foreach (var rib in adjacentRibs)
                {
                    worksheet.Cells[rowCounter, 1].Value = rib.Name;
                    worksheet.Cells[rowCounter, 2].Value = rib.Number;

                    SetBordersForCellsRange(worksheet.Cells[rowCounter, 1, rowCounter, 2]);
                    rowCounter++;
                }
                // Passed ribs come after the adjacent ribs, in their own order. Example: with the
                // title in row 2, adjacent ribs A and B and passed rib P, A goes in row 3, B in
                // row 4 and P in row 5, and the next group's title lands in row 6.
                foreach (var rib in group.PassedRibs)
                {
                    worksheet.Cells[rowCounter, 1].Value = rib.Name;
                    worksheet.Cells[rowCounter, 2].Value = rib.Number;

                    SetBordersForCellsRange(worksheet.Cells[rowCounter, 1, rowCounter, 2]);
                    rowCounter++;
                }

                groupsCounter++;
            }

            package.Save();

            return true;
        }
        
        /// <summary>
        /// Writes the two bold column headings one row above rowNumber. A null sheet throws
        /// ArgumentNullException before any cell is touched.
        /// </summary>
        private void SetTableHeader([NotNullAttribute] ExcelWorksheet worksheet, int rowNumber)
        {
            if (worksheet == null)
                throw new ArgumentNullException("worksheet");
            
            string ribName = IoC.LanguageIsEnglish ? "Rib name" : "Название выработки";
            string ribNumber = IoC.LanguageIsEnglish ? "Rib number" : "Номер выработки";
            
            worksheet.SetValue(rowNumber - 1, 1, ribName);
            worksheet.Cells[rowNumber - 1, 1].Style.Font.Bold = true;
            worksheet.SetValue(rowNumber - 1, 2, ribNumber);
            worksheet.Cells[rowNumber - 1, 2].Style.Font.Bold = true;
        }
        /// <summary>
        /// Sets thin top, bottom, left and right borders through the range's style, which covers
        /// every cell in the range.
        /// </summary>
        private void SetBordersForCellsRange(ExcelRange range)
        {
            range.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
            range.Style.Border.Top.Style = ExcelBorderStyle.Thin;
            range.Style.Border.Right.Style = ExcelBorderStyle.Thin;
            range.Style.Border.Left.Style = ExcelBorderStyle.Thin;
        }
        #region Not Used

        /// <summary>
        /// Does nothing; CanBeConfigured reports false for this report.
        /// </summary>
        public void Configure()
        {
        }

        public object ShowSubWindow()
        {
            return null;
        }

        #endregion
    }
}
