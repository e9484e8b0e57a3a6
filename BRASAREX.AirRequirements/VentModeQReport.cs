/*
 * Writes an Excel table of air quantities, one row for each automatic door mode combination that
 * the calculation dialog produces. Generate checks the file name and passes it to the base
 * ReportGenerator. PopulateReport runs the calculation dialog, then writes the header from the
 * first combination and one row for every combination into the first worksheet, and saves the
 * file. The header and row methods use the same column arithmetic: each section takes a pair of
 * columns starting at column 2, fans follow, and one closing column names the hardest section.
 * FormatCell gives cells in both parts a shared centred, bordered style.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using OfficeOpenXml;
using OfficeOpenXml.Style;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// Table of air quantities per section and fan for each automatic door mode combination.
    /// </summary>
    class VentModeQReport : ReportGenerator, IMineSectionReport
    {
        /// <summary>
        /// Widths of the mode and quantity columns in each section pair; fan columns use a fixed 25
        /// and the closing column 45.
        /// </summary>
        public const double VentModeColumnW = 30;
        public const double AirQColumnW = 15;

        public override string ReportFileName
        {
            get { return "Уставки на АВД.xlsx"; }
        }

        public string FileFilter
        {
            get { return IoC.LanguageIsEnglish ? "Excel files|*.xlsx" : "Файлы Excel|*.xlsx"; }
        }

        public override string ReportTemplateResourceName
        {
            get { return "BRASAREX.AirRequirements.vent_q_report.xlsx"; }
        }

        public string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Air quantities on automatic doors" : "Уставки на автоматических дверях"; }
        }

        public double OrderIndex
        {
            get { return 105; }
        }

        /// <summary>
        /// The section argument is not read, so the report is offered for any section.
        /// </summary>
        public bool IsApplicable(MineSection section)
        {
            return true;
        }

        public bool UseWaitingForm
        {
            get { return false; }
        }

        /// <summary>
        /// The section argument is not passed on; the content depends only on the dialog's
        /// combinations. A null file name throws before any dialog opens.
        /// </summary>
        public bool Generate(string fileName, MineSection section)
        {
            if (fileName == null)
                throw new ArgumentNullException(nameof(fileName));

            return base.Generate(fileName);
        }

        public bool CanBeConfigured { get { return false; } }

        public void Configure()
        {
        }

        /// <summary>
        /// There is no sub window, so no chosen object is kept for Generate.
        /// </summary>
        public object ShowSubWindow()
        {
            return null;
        }

        protected override bool PopulateReport(string fileName)
        {
            var calcWnd = new VentQCalculationForm() { Owner = IoC.Shell.OwnerForDialogs };

            // The form may close itself during construction; ShowDialog is skipped then to avoid
            // showing a closed window.
            if (!calcWnd.WindowWasClosed)
                calcWnd.ShowDialog();

            // Nothing is written when the calculation is cancelled or gives no combinations.
            if (calcWnd.CalculationWasCancelled || calcWnd.Task == null || calcWnd.Task.Combinations.Count == 0)
                return false;

            var combinations = calcWnd.Task.Combinations;

            var file = new FileInfo(fileName);
            // The package is opened on fileName itself and written back by Save, so First throws
            // unless that path already holds a workbook with at least one sheet.
            var excel = new ExcelPackage(file);
            var sheet = excel.Workbook.Worksheets.First();

            // Header columns come from the first combination only; the others are assumed to list
            // the same sections and fans in the same order.
            PopulateTableHeader(sheet, combinations[0]);
            PopulateTableContent(sheet, combinations);

            excel.Save();
            return true;
        }

        /// <summary>
        /// Layout: column 1 numbers rows; each section takes two columns starting at 2; fans follow
        /// one column each; the last column names the hardest section. With 3 sections and 2 fans
        /// that is column 10.
        /// </summary>
        private void PopulateTableHeader(ExcelWorksheet sheet, VentModeCombinationInfo info)
        {
            var sectionCount = info.Sections.Count();
            var fanCount = info.Fans.Count();

            sheet.Cells[1, 1].Value = "Расходы воздуха в различных режимах АВД";
            // Title spans all columns, e.g. 3 sections and 2 fans give 3*2+2+2 = 10.
            var header1Cell = sheet.Cells[1, 1, 1, sectionCount * 2 + fanCount + 2];
            header1Cell.Merge = true;

            // The title range is bold and centred, with a thin border on each side.
            FormatCell(header1Cell, ExcelHorizontalAlignment.Center, true);

            sheet.Cells[2, 1].Value = "№ п/п";
            // The numbering header merges rows 2 and 3 of column 1, so it sits beside the two-row
            // section headers.
            var itemCell = sheet.Cells[2, 1, 3, 1];
            itemCell.Merge = true;
            FormatCell(itemCell, ExcelHorizontalAlignment.Center, true);


            for (int i = 0; i < sectionCount; ++i)
            {
                // The section name fills row 2 across its pair; for the second section (i = 1) the
                // pair is columns 4 and 5. Row 3 holds the mode and quantity subheaders.
                sheet.Cells[2, 2 * i + 2].Value = info.Sections.ElementAt(i).DisplayName;
                var sectionCell = sheet.Cells[2, (2 * i) + 2, 2, (2 * i) + 3];
                sectionCell.Merge = true;
                FormatCell(sectionCell, ExcelHorizontalAlignment.Center, true);

                var ventModeCell = sheet.Cells[3, (2 * i) + 2];
                ventModeCell.Value = "Режим проветривания";
                sheet.Column((2 * i) + 2).Width = VentModeColumnW;
                FormatCell(ventModeCell, ExcelHorizontalAlignment.Center, true);

                var qCell = sheet.Cells[3, (2 * i) + 3];
                // Uses the unit for the AirQQuantity id, the same id that UnitDisplayValueStr uses
                // for the values in each row, so the header unit matches the numbers.
                qCell.Value = "Расход, " + IoC.UnitStr(AirQQuantity.IdValue);
                sheet.Column((2 * i) + 3).Width = AirQColumnW;
                FormatCell(qCell, ExcelHorizontalAlignment.Center, true);
            }

            for (int i = 0; i < fanCount; ++i)
            {
                // Fan columns start right after the section pairs, e.g. column 8 for the first fan
                // when there are 3 sections.
                var fanCell = sheet.Cells[2, i + 2 + sectionCount * 2];
                var fan = info.Fans.ElementAt(i);

                // The label is picked in order: the fan's own description first, then the template
                // name for pressure-curve fans.
                if (!string.IsNullOrEmpty(fan.Description))
                {
                    fanCell.Value = fan.Description;
                }
                else if (FanProperties.FanType(fan) == FanTypes.PressureCurve)
                {
                    fanCell.Value = FanProperties.FanTemplate(fan).Name;
                }
                else
                {
                    // Fans with no description that are not PUV are numbered by their column
                    // position, starting at 1.
                    fanCell.Value = "ГВУ " + (i + 1).ToString();
                }

                FormatCell(fanCell, ExcelHorizontalAlignment.Center, true);

                // A fan header uses one unmerged cell on row 2, with its quantity subheader
                // directly below on row 3.
                var qCell = sheet.Cells[3, i + 2 + sectionCount * 2];
                qCell.Value = "Расход, " + IoC.UnitStr(AirQQuantity.IdValue);
                sheet.Column(i + 2 + sectionCount * 2).Width = 25;
                FormatCell(qCell, ExcelHorizontalAlignment.Center, true);
            }

            // This column is one past the last fan column; for example, 3 sections and 2 fans give
            // 2 + 2 + 6 = 10.
            var difficultToVentCell = sheet.Cells[2, fanCount + 2 + sectionCount * 2];
            difficultToVentCell.Value = "Наиболее трудно проветриваемое направление";
            difficultToVentCell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            sheet.Column(fanCount + 2 + sectionCount * 2).Width = 45;

            var difficultToVentCellRange = sheet.Cells[2, fanCount + 2 + sectionCount * 2, 3, fanCount + 2 + sectionCount * 2];
            difficultToVentCellRange.Merge = true;
            FormatCell(difficultToVentCellRange, ExcelHorizontalAlignment.Center, true);

        }

        /// <summary>
        /// Defaults to centred and not bold; the thin borders are applied on all four sides of the
        /// range.
        /// </summary>
        private void FormatCell(ExcelRange range, ExcelHorizontalAlignment alignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, bool isBold = false)
        {
            range.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            range.Style.HorizontalAlignment = alignment;

            // Bold is only set here and never cleared, so a range styled bold earlier stays bold.
            if (isBold)
                range.Style.Font.Bold = true;

            range.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
            range.Style.Border.Top.Style = ExcelBorderStyle.Thin;
            range.Style.Border.Right.Style = ExcelBorderStyle.Thin;
            range.Style.Border.Left.Style = ExcelBorderStyle.Thin;
        }

        private void PopulateTableContent(ExcelWorksheet sheet, IList<VentModeCombinationInfo> combinations)
        {
            // Data rows start at row 4, under the two header rows.
            for (int i = 0; i < combinations.Count; ++i)
            {
                var combinationInfo = combinations[i];

                // Row numbers are written as text and start at 1 on sheet row 4.
                var number = sheet.Cells[4 + i, 1];
                number.Value = (i + 1).ToString();
                this.FormatCell(number);

                // Sections are listed again for each combination, so each column follows this
                // combination's order, not the header's.
                var sections = combinationInfo.Sections.ToList();

                for (int j = 0; j < sections.Count; ++j)
                {
                    var s = sections[j];

                    var mode = sheet.Cells[4 + i, 2 + j * 2];
                    // Item1 of the pair gives the mode name and Item2 the quantity. For example, i
                    // = 0 and j = 1 write to row 4, columns 4 and 5.
                    mode.Value = combinationInfo.SectionVentModeQ(s.Id).Item1.Name;
                    this.FormatCell(mode, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);


                    var q = sheet.Cells[4 + i, 3 + j * 2];
                    q.Value = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, combinationInfo.SectionVentModeQ(s.Id).Item2);
                    this.FormatCell(q);
                }

                var fans = combinationInfo.Fans.ToList();

                for (int j = 0; j < fans.Count; ++j)
                {
                    var fan = fans[j];

                    // The fan column offset uses this combination's section count, so values line
                    // up with the header only when that count matches the first combination's.
                    var q = sheet.Cells[4 + i, 2 + sections.Count * 2 + j];
                    q.Value = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, combinationInfo.FanQ(fan.Id));

                    this.FormatCell(q);

                }


                // The last cell stays empty and unformatted when a combination has no hardest
                // section.
                if (combinationInfo.DifficultToVentilateSection != null)
                {
                    // The hardest-section column is worked out from this row's section and fan
                    // counts, in the same way as the header column.
                    var difficultToVentilateSection = sheet.Cells[4 + i, 2 + sections.Count * 2 + fans.Count];

                    difficultToVentilateSection.Value = combinationInfo.DifficultToVentilateSection.DisplayName;
                    this.FormatCell(difficultToVentilateSection, ExcelHorizontalAlignment.Left);
                }

            }
        }
    }
}
