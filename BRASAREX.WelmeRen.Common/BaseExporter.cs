/*
 * Base for EPPlus Excel exporters. The constructor fixes the decimal separator from the current
 * culture and stores a template path. GetTemplateFile copies the template's bytes into MemStreaem.
 * Helpers turn column numbers into letters, swap decimal separators and style cells, and Dispose
 * closes the stream if one was loaded.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using OfficeOpenXml;
using OfficeOpenXml.Style;

namespace BRASAREX.WelmeRen.Common
{
    public class BaseExporter : IDisposable
    {
        /// <summary>
        /// Filled by GetTemplateFile and null until then.
        /// </summary>
        protected MemoryStream MemStreaem;
        /// <summary>
        /// Template file path; stays null when the constructor receives null or an empty string.
        /// </summary>
        protected readonly string TemplateDirectory;
        protected string DecSeparator { get; set; }
        protected Dictionary<int, int[]> FormatCellMapping;

        public BaseExporter(string templateDir = null)
        {
            SetDecSeparator();

            if (!string.IsNullOrEmpty(templateDir))
            {
                TemplateDirectory = templateDir;
            }
        }

        public void SetDecSeparator()
        {
            DecSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

            // ChangeDecSep only swaps between these two separators.
            if (DecSeparator != "," && DecSeparator != ".")
            {
                throw new Exception("В системе задан разделитель целой и дробной части отличный от \",\" и \".\"");
            }
        }

        protected void GetTemplateFile()
        {
            // A null path also lands here, since File.Exists returns false for it.
            if (!File.Exists(TemplateDirectory))
            {
                throw new Exception("Отсутствует файл Excel шаблона для текущего отчёта.\nПроверьте его расположение:\n" + TemplateDirectory);
            }

            byte[] byteArray = File.ReadAllBytes(TemplateDirectory);

            MemStreaem = new MemoryStream();
            MemStreaem.Write(byteArray, 0, byteArray.Length);
        }
        
        /// <summary>
        /// Converts a 1-based column number to letters in base 26 with no zero digit, and 0 gives
        /// null; 28 yields quotient 1 and remainder 1, so "A" + "B" = "AB", while 26 gives "Z".
        /// </summary>
        protected string NumberToLetters(uint number)
        {
            if (number <= 0)
            {
                return null;
            }
            uint quotient = (number - 1) / 26;
            uint remainder = (number - 1) % 26;
            string str = ((char)('A' + remainder)).ToString();
            if (quotient > 0)
            {
                str = NumberToLetters(quotient) + str;
            }
            return str;
        }

        protected virtual string ChangeDecSep(string value)
        {
            // Replaces the other separator with the current one, so "1,5" becomes "1.5" when
            // DecSeparator is "."; null stays null, and any other separator yields an empty
            // string.
            switch (DecSeparator)
            {
                case ".":
                    return value?.Replace(",", DecSeparator);
                case ",":
                    return value?.Replace(".", DecSeparator);
                default:
                    return string.Empty;
            }
        }

        protected virtual void SetRangeCellsStyle(int rowCount, int columnCount, ExcelWorksheet sheet)
        {
            // Rows start at 2, leaving row 1 free, so rowCount 3 styles rows 2 to 4.
            var range = sheet.SelectedRange[2, 1, rowCount + 1, columnCount];
            range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
            range.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            range.Style.WrapText = true;
            range.Style.Font.Name = "Arial";
            range.Style.Font.Size = 8;
            range.Style.Border.BorderAround(ExcelBorderStyle.Thin);
            range.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
            range.Style.Border.Top.Style = ExcelBorderStyle.Thin;
            range.Style.Border.Left.Style = ExcelBorderStyle.Thin;
            range.Style.Border.Right.Style = ExcelBorderStyle.Thin;
        }

        protected virtual void ApplyCommonStyle(ExcelRange cell)
        {
            cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
            cell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            cell.Style.WrapText = true;
            cell.Style.Font.Name = "Arial";
            cell.Style.Font.Size = 8;
            cell.Style.Border.BorderAround(ExcelBorderStyle.Thin);
        }

        protected virtual void ApplyHeaderStyle(ExcelRange cell)
        {
            // Adds bold text and a solid light gray fill on top of the common style.
            ApplyCommonStyle(cell);
            cell.Style.Font.Bold = true;
            cell.Style.Fill.PatternType = ExcelFillStyle.Solid;
            cell.Style.Fill.BackgroundColor.SetColor(Color.LightGray);
        }

        public void Dispose()
        {
            MemStreaem?.Close();
        }
    }
}
