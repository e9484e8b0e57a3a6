/*
 * Builds an Excel workbook with one worksheet that lists every mine section: required and
 * calculated air quantity, recirculation and sequential ventilation (each as a quantity and a
 * percentage), and leakage. Generate writes the header in row 1 and then resolves seven indicators
 * by fixed Guid from the container into private properties. It then walks the sections that have
 * no parent, sorted by name, and CreateTableRow writes each one and its descendants depth-first on
 * consecutive rows. PopulateIndicators must run before any row is written, because every column
 * reads those properties. Every Recalculate call passes the same CalculationTokenId.
 */
using System;
using System.Linq;
using System.Text;
using ClosedXML.Excel;
using Ninject;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    internal class CalculatedAndRequiredQsReport : IMineSectionReport
    {
        /// <summary>
        /// Written instead of a number when an indicator's result falls below MinQ or MinPercent. A
        /// column whose indicator was not found stays empty instead.
        /// </summary>
        public const string DashSymbol = "—";
        /// <summary>
        /// Compared with the raw indicator result, before IoC.UnitDisplayValue converts it for
        /// display.
        /// </summary>
        public const double MinQ = 0.1;
        /// <summary>
        /// Compared after the percentage has been divided by 100, so any share under 1 % shows a
        /// dash.
        /// </summary>
        public const double MinPercent = 0.01;

        /// <summary>
        /// These Guids are matched against IMineSectionIndicator.Id in PopulateIndicators. If no
        /// indicator has a given Id, its column is left empty.
        /// </summary>
        public static readonly Guid MinQIndicatorId = new Guid("0877566d-1d14-45ed-99ee-19669533f18b");
        public static readonly Guid InputQIndicatorId = new Guid("1c5b2eb3-0968-4685-b74b-e8c13f87f4a8");
        public static readonly Guid RecirculationQIndicatorId = new Guid("50670e8b-25a7-4797-b769-0fc941f0a82f");
        public static readonly Guid RecirculationQPIndicatorId = new Guid("fc15447e-8442-4ca6-9d3f-51ae14388d25");
        public static readonly Guid SequentialQIndicatorId = new Guid("509a5ab2-f71e-4c16-88d9-b263fd9f836b");
        public static readonly Guid SequentialQPIndicatorId = new Guid("9e7f8584-474f-4490-b118-d38c5581293e");
        public static readonly Guid LeaksIndicatorId = new Guid("a698f939-0b94-421d-a6e1-76033e9a5ef4");

        public string DisplayName { get { return IoC.LanguageIsEnglish ? "Calculated and required air quantities" : "Обеспечение участков необходимым количеством воздуха"; } }

        public string FileFilter { get { return IoC.LanguageIsEnglish ? "Excel files|*.xlsx" : "Файлы Excel|*.xlsx"; } }

        public double OrderIndex { get { return 2; } }

        /// <summary>
        /// Set by PopulateIndicators. It stays null when no registered indicator has the matching
        /// Id.
        /// </summary>
        private IMineSectionIndicator MinQIndicator { get; set; }
        private IMineSectionIndicator InputQIndicator { get; set; }
        private IMineSectionIndicator RecirculationQIndicator { get; set; }
        private IMineSectionIndicator RecirculationQPIndicator { get; set; }
        private IMineSectionIndicator SequentialQIndicator { get; set; }
        private IMineSectionIndicator SequentialQPIndicator { get; set; }
        private IMineSectionIndicator LeaksIndicator { get; set; }

        public bool IsApplicable(MineSection section) { return true; }

        public bool UseWaitingForm { get { return true; } }

        /// <summary>
        /// Throws before any work when fileName is null. Rows come from the whole section tree in
        /// IoC.MineSections. The method returns true once SaveAs completes, and exceptions from
        /// SaveAs propagate.
        /// </summary>
        public bool Generate(string fileName, MineSection section)
        {
            if (fileName == null)
                throw new ArgumentNullException("fileName");

            var workbook = new XLWorkbook();
            string worksheetName = IoC.LanguageIsEnglish ? "Data" : "Данные";
            var worksheet = workbook.Worksheets.Add(worksheetName);
            // The header occupies row 1, so the first data row is 2.
            int lastRow = CreateTableHeader(worksheet);

            // Must run before CreateTableRow, which reads the indicator properties set here.
            PopulateIndicators();

            var shafts = IoC.MineSections.Sections.Where(s => !s.ParentId.HasValue).OrderBy(s => s.DisplayName).ToList();

            string qFormat = AirQNumberFormat();

            foreach (var shaft in shafts)
            {
                // CreateTableRow returns the last row written for the shaft and all its
                // descendants. For example, a shaft on row 2 with two children fills rows 2 to 4
                // and returns 4, so the next shaft goes on row 5.
                lastRow = CreateTableRow(worksheet, shaft, qFormat, lastRow) + 1;
            }

            workbook.SaveAs(fileName);
            return true;
        }

        private void PopulateIndicators()
        {
            var indicators = IoC.Default.GetAll<IMineSectionIndicator>();
            // If several indicators share an Id, the first one found is used.
            this.MinQIndicator = indicators.FirstOrDefault(i => i.Id == MinQIndicatorId);
            this.InputQIndicator = indicators.FirstOrDefault(i => i.Id == InputQIndicatorId);
            this.RecirculationQIndicator = indicators.FirstOrDefault(i => i.Id == RecirculationQIndicatorId);
            this.RecirculationQPIndicator = indicators.FirstOrDefault(i => i.Id == RecirculationQPIndicatorId);
            this.SequentialQIndicator = indicators.FirstOrDefault(i => i.Id == SequentialQIndicatorId);
            this.SequentialQPIndicator = indicators.FirstOrDefault(i => i.Id == SequentialQPIndicatorId);
            this.LeaksIndicator = indicators.FirstOrDefault(i => i.Id == LeaksIndicatorId);
        }

        /// <summary>
        /// Columns 4–5 and 6–7 each get one merged header, placed over the quantity column and the
        /// percentage column. Returns the index of the first row after the header.
        /// </summary>
        private int CreateTableHeader(IXLWorksheet worksheet)
        {
            var cell = worksheet.Cell(1, 1);
            FormatHeaderCell(cell, IoC.LanguageIsEnglish ? "Section name" : "Название участка", 23.85, 71.25);

            cell = worksheet.Cell(1, 2);
            FormatHeaderCell(cell, IoC.LanguageIsEnglish ? "Required air quantity" : "Необходимое количество воздуха", 12.7, 71.25);

            cell = worksheet.Cell(1, 3);
            FormatHeaderCell(cell, IoC.LanguageIsEnglish ? "Calculated air quantity" : "Фактическое количество воздуха", 12.7, 71.25);

            cell = worksheet.Cell(1, 4);
            worksheet.Range(1, 4, 1, 5).Merge();
            FormatHeaderCell(cell, IoC.LanguageIsEnglish ? "Recirculation" : "Рециркуляция", 10d, 71.25);
            // FormatHeaderCell borders only the first cell of the merged range, so the top, bottom
            // and right edges of the second cell are set here.
            var border = worksheet.Cell(1, 5).Style.Border;
            border.BottomBorder = XLBorderStyleValues.Thin;
            border.TopBorder = XLBorderStyleValues.Thin;
            border.RightBorder = XLBorderStyleValues.Thin;

            cell = worksheet.Cell(1, 6);
            worksheet.Range(1, 6, 1, 7).Merge();
            FormatHeaderCell(cell, IoC.LanguageIsEnglish ? "Sequential ventilation" : "Последовательное проветривание", 10d, 71.25);
            border = worksheet.Cell(1, 7).Style.Border;
            border.BottomBorder = XLBorderStyleValues.Thin;
            border.TopBorder = XLBorderStyleValues.Thin;
            border.RightBorder = XLBorderStyleValues.Thin;

            cell = worksheet.Cell(1, 8);
            FormatHeaderCell(cell, IoC.LanguageIsEnglish ? "Leakage" : "Утечки", 10d, 71.25);

            return 2;
        }

        /// <summary>
        /// Also sets the width of the whole column and the height of the whole row, so every call
        /// resizes row 1 to the same height.
        /// </summary>
        private void FormatHeaderCell(IXLCell cell, string cellText, double cellWidth, double cellHeight)
        {
            cell.Style.Alignment.SetWrapText();
            cell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            cell.Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;
            cell.Value = cellText;
            cell.Style.Font.FontSize = 12;

            var border = cell.Style.Border;
            border.BottomBorder = XLBorderStyleValues.Thin;
            border.TopBorder = XLBorderStyleValues.Thin;
            border.LeftBorder = XLBorderStyleValues.Thin;
            border.RightBorder = XLBorderStyleValues.Thin;

            cell.WorksheetColumn().Width = cellWidth;
            cell.WorksheetRow().Height = cellHeight;
        }

        /// <summary>
        /// Builds an Excel number format that carries the unit as literal text. With 2 digits and
        /// unit u, the result is 0.00 "u";[=0]0 "u". With 0 or fewer digits, it is 0 "u".
        /// </summary>
        private string AirQNumberFormat()
        {
            string unitStr = IoC.UnitStr(AirQQuantity.IdValue); // обозначение измерения

            int digitsAfterComma = IoC.DigitsAfterComma(AirQQuantity.IdValue); // Количество знаков после запятой в настройках
            if (digitsAfterComma > 0)
            {
                var result = new StringBuilder();
                result.Append("0.");
                for (int i = 0; i < digitsAfterComma; i++)
                    result.Append('0');
                result.Append(" \"" + unitStr + "\"");
                result.Append(";[=0]0");
                result.Append(" \"" + unitStr + "\"");
                return result.ToString();
            }
            return ("0 \"" + unitStr + "\"");
        }

        /// <summary>
        /// Writes one row for the section, then recurses into its children sorted by name, starting
        /// each child on the row after the last one written. Returns the index of the last row
        /// used, which is rowIndex itself for a section without children.
        /// </summary>
        private int CreateTableRow(IXLWorksheet worksheet, MineSection section, string qFormat, int rowIndex)
        {
            var cell = worksheet.Cell(rowIndex, 1);
            cell.Value = section.DisplayName;
            FormatCell(cell, XLAlignmentHorizontalValues.Left); // Имя участка

            cell = worksheet.Cell(rowIndex, 2);
            // Kept nullable so that the highlight check below runs only when both the required and
            // calculated indicators exist.
            double? minQ = null;
            if (MinQIndicator != null)
            {
                minQ = MinQIndicator.Recalculate(section, CalculationTokenId);
                if (minQ >= MinQ)
                {
                    cell.Value = IoC.UnitDisplayValue(AirQQuantity.IdValue, minQ); // Необходимый расход воздуха
                    cell.DataType = XLDataType.Number;
                    cell.Style.NumberFormat.Format = qFormat;
                }
                else
                    cell.Value = DashSymbol;
            }
            // Borders are applied even when the indicator is missing, so the table stays a closed
            // grid.
            FormatCell(cell); // Необходимый расход воздуха

            var qCell = worksheet.Cell(rowIndex, 3);
            double? Q = null;
            if (InputQIndicator != null)
            {
                Q = InputQIndicator.Recalculate(section, CalculationTokenId);
                if (Q >= MinQ)
                {
                    qCell.Value = IoC.UnitDisplayValue(AirQQuantity.IdValue, Q); // Фактический расход воздуха
                    qCell.DataType = XLDataType.Number;
                    qCell.Style.NumberFormat.Format = qFormat;
                }
                else
                    qCell.Value = DashSymbol;
            }
            FormatCell(qCell); // Фактический расход воздуха
            // The comparison uses the raw values, not what is displayed. With a required 5 and a
            // calculated 0.05, the calculated cell shows a dash but is still red and bold.
            if ((minQ != null) && (Q != null) && (minQ > Q))
            {
                qCell.Style.Font.FontColor = XLColor.Red;
                qCell.Style.Font.Bold = true;
            }

            cell = worksheet.Cell(rowIndex, 4);
            if (RecirculationQIndicator != null)
            {
                double q = RecirculationQIndicator.Recalculate(section, CalculationTokenId);
                if (q >= MinQ)
                {
                    cell.Value = IoC.UnitDisplayValue(AirQQuantity.IdValue, q);  // Рециркуляционный расход
                    cell.DataType = XLDataType.Number;
                    cell.Style.NumberFormat.Format = qFormat;
                }
                else
                    cell.Value = DashSymbol;
            }
            FormatCell(cell); // Рециркуляционный расход

            cell = worksheet.Cell(rowIndex, 5);
            if (RecirculationQPIndicator != null)
            {
                // The indicator yields a percentage. Dividing by 100 suits the "0 %" format, which
                // multiplies by 100 again: 25 becomes 0.25 and displays as 25 %.
                double q = RecirculationQPIndicator.Recalculate(section, CalculationTokenId) / 100;
                if (q >= MinPercent)
                {
                    // Stored as a plain fraction, without unit conversion.
                    cell.Value = q; // Рециркуляционный расход %
                    cell.DataType = XLDataType.Number;
                    cell.Style.NumberFormat.Format = "0 %";
                }
                else
                    cell.Value = DashSymbol;
            }
            FormatCell(cell); // Рециркуляционный расход %

            cell = worksheet.Cell(rowIndex, 6);
            if (SequentialQIndicator != null)
            {
                double q = SequentialQIndicator.Recalculate(section, CalculationTokenId);
                if (q >= MinQ)
                {
                    cell.Value = IoC.UnitDisplayValue(AirQQuantity.IdValue, q); // Последовательное проветривание
                    cell.DataType = XLDataType.Number;
                    cell.Style.NumberFormat.Format = qFormat;
                }
                else
                    cell.Value = DashSymbol;
            }
            FormatCell(cell); // Последовательное проветривание

            cell = worksheet.Cell(rowIndex, 7);
            if (SequentialQPIndicator != null)
            {
                // Same percentage handling as the recirculation share: divided by 100, with a dash
                // below 1 %.
                double q = SequentialQPIndicator.Recalculate(section, CalculationTokenId) / 100;
                if (q >= MinPercent)
                {
                    cell.Value = q; // Последовательное проветривание %
                    cell.DataType = XLDataType.Number;
                    cell.Style.NumberFormat.Format = "0 %";
                }
                else
                    cell.Value = DashSymbol;
            }
            FormatCell(cell); // Последовательное проветривание %

            cell = worksheet.Cell(rowIndex, 8);
            if (LeaksIndicator != null)
            {
                // Leakage uses the same threshold and unit format as the other quantity columns.
                double q = LeaksIndicator.Recalculate(section, CalculationTokenId);
                if (q >= MinQ)
                {
                    cell.Value = IoC.UnitDisplayValue(AirQQuantity.IdValue, q); // Утечки
                    cell.DataType = XLDataType.Number;
                    cell.Style.NumberFormat.Format = qFormat;
                }
                else
                    cell.Value = DashSymbol;
            }
            FormatCell(cell); // Утечки

            // Called once for each section row, before its children are written.
            UIHelpers.UpdateUI();

            foreach (var child in section.ChildSections.OrderBy(s => s.DisplayName))
            {
                // rowIndex advances to the last row filled by the child's whole subtree, so
                // siblings never overlap.
                rowIndex = CreateTableRow(worksheet, child, qFormat, rowIndex + 1);
            }

            return rowIndex;
        }

        /// <summary>
        /// Data cells are right-aligned by default; only the section name column passes Left.
        /// </summary>
        private void FormatCell(IXLCell cell, XLAlignmentHorizontalValues alignment = XLAlignmentHorizontalValues.Right)
        {
            cell.Style.Alignment.Horizontal = alignment;
            cell.Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;
            cell.Style.Font.FontSize = 12;
            var border = cell.Style.Border;
            border.BottomBorder = XLBorderStyleValues.Thin;
            border.TopBorder = XLBorderStyleValues.Thin;
            border.LeftBorder = XLBorderStyleValues.Thin;
            border.RightBorder = XLBorderStyleValues.Thin;
            cell.Style.Alignment.SetWrapText();
        }

        /// <summary>
        /// The report has no settings: Configure does nothing and ShowSubWindow returns null.
        /// </summary>
        public bool CanBeConfigured { get { return false; } }

        public void Configure() { }

        public object ShowSubWindow() { return null; }

        /// <summary>
        /// Created once for each report instance and passed to every Recalculate call, including
        /// across repeated Generate calls on the same instance.
        /// </summary>
        private Guid CalculationTokenId { get; set; } = Guid.NewGuid();
    }
}
