/*
 * Saves a workbook with ClosedXML, calls ExportToExcel.InsertChart on the saved file and opens the
 * result with the Open XML SDK to check what was inserted. The first test expects a file that
 * validates, with one chart part in the Chart sheet's drawing holding a single scatter series over
 * the data columns, and with data still readable by ClosedXML. The second expects no drawing at
 * all when the workbook lacks the named chart sheet. Each test's Guid-named temp file is deleted
 * in finally.
 */
using System;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Validation;
using Microsoft.Research.DynamicDataDisplay;
using Xunit;
using C = DocumentFormat.OpenXml.Drawing.Charts;

namespace BRASAREX.Tests.ChartExport
{
    /// <summary>
    /// A chart's lines written to the data sheet, then the chart inserted into the saved workbook,
    /// as the chart forms' Excel export does; the file read back.
    /// </summary>
    public class ExportToExcelTests
    {
        [Fact]
        public void ChartOfTheLinesIsInsertedOnTheChartSheetAndReadsTheirColumns()
        {
            var fileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            try
            {
                using (var workbook = new XLWorkbook())
                {
                    workbook.Worksheets.Add("Chart");
                    var data = workbook.Worksheets.Add("Data table");
                    // Pressure along a path: length (A) and pressure (B) from row 3 on.
                    double[,] points = { { 0, 1200 }, { 150, 950 }, { 420, 600 } };
                    for (var i = 0; i < 3; i++)
                    {
                        // Cell takes row then column, so column 1 is A and column 2 is B, matching
                        // the series' column names.
                        data.Cell(3 + i, 1).Value = points[i, 0];
                        data.Cell(3 + i, 2).Value = points[i, 1];
                    }
                    // The workbook is saved and disposed before InsertChart opens the file.
                    workbook.SaveAs(fileName);
                }

                ExportToExcel.InsertChart(fileName, "Chart", "Data table", "Chart", "Length, m", "Pressure, Pa",
                    new[] { new ExportToExcel.ChartSeries { Name = "Pressure", XColumnName = "A", YColumnName = "B", PointCount = 3 } },
                    false);

                using (var document = SpreadsheetDocument.Open(fileName, false))
                {
                    Assert.Empty(new OpenXmlValidator().Validate(document));
                    var sheet = document.WorkbookPart.Workbook.Descendants<DocumentFormat.OpenXml.Spreadsheet.Sheet>().Single(s => s.Name == "Chart");
                    var chartPart = ((WorksheetPart)document.WorkbookPart.GetPartById(sheet.Id)).DrawingsPart.ChartParts.Single();
                    var series = chartPart.ChartSpace.Descendants<C.ScatterChartSeries>().Single();
                    // Worked through: three points starting at row 3 give rows 3 to 5, and the
                    // sheet name is quoted because it contains a space.
                    Assert.Equal("'Data table'!$A$3:$A$5", series.GetFirstChild<C.XValues>().Descendants<C.Formula>().Single().Text);
                    Assert.Equal("'Data table'!$B$3:$B$5", series.GetFirstChild<C.YValues>().Descendants<C.Formula>().Single().Text);
                    // A scatter chart has two value axes, one for X and one for Y, rather than a
                    // category axis.
                    Assert.Equal(2, chartPart.ChartSpace.Descendants<C.ValueAxis>().Count());
                }
                using (var workbook = new XLWorkbook(fileName))
                    Assert.Equal(600, workbook.Worksheet("Data table").Cell(5, 2).GetDouble());
            }
            finally
            {
                File.Delete(fileName);
            }
        }

        [Fact]
        public void WorkbookWithoutTheChartSheetIsLeftAsItWas()
        {
            var fileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            try
            {
                using (var workbook = new XLWorkbook())
                {
                    workbook.Worksheets.Add("Data table").Cell(3, 1).Value = 1;
                    workbook.SaveAs(fileName);
                }

                // Only Data table exists, so the Chart sheet named here is missing.
                ExportToExcel.InsertChart(fileName, "Chart", "Data table", null, "x", "y",
                    new[] { new ExportToExcel.ChartSeries { XColumnName = "A", YColumnName = "B", PointCount = 1 } }, true);

                using (var document = SpreadsheetDocument.Open(fileName, false))
                    Assert.DoesNotContain(document.WorkbookPart.WorksheetParts, p => p.DrawingsPart != null);
            }
            finally
            {
                File.Delete(fileName);
            }
        }
    }
}
