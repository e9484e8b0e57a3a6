/*
 * Two checks on report workbooks. The first opens each report's embedded template by the resource
 * name the report itself gives, writes B4 and merges A1:D1 on its first sheet, then saves to bytes
 * and parses them again. The second builds a one-sheet template in a temp file and exports the
 * air-amount calculation to a path whose folder was never made, expecting an exception and no
 * file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BRASAREX.AirRequirements;
using OfficeOpenXml;
using Xunit;

namespace BRASAREX.Tests.AirRequirements
{
    /// <summary>
    /// The vent-mode flows report and the dead-end airways report copy their workbook from the
    /// program's resources and fill its first sheet; without it they stop on an empty workbook.
    /// </summary>
    public class ReportTemplateTests
    {
        [Fact]
        public void ReportsFindTheirWorkbookWithAFirstSheetToFill()
        {
            // Fresh report instances supply the names, so the test follows whatever resource each
            // report is set to read.
            foreach (var resourceName in new[] { new VentModeQReport().ReportTemplateResourceName, new DeadEndInoperativeRibsReport().ReportTemplateResourceName })
            {
                // Both names are looked up in the assembly that holds VentModeQReport.
                using (var stream = typeof(VentModeQReport).Assembly.GetManifestResourceStream(resourceName))
                using (var package = new ExcelPackage(stream))
                {
                    // First() throws on a workbook with no sheets, which is the case this test
                    // guards.
                    var sheet = package.Workbook.Worksheets.First();
                    sheet.Cells[4, 2].Value = "Режим 1";
                    sheet.Cells[1, 1, 1, 4].Merge = true;
                    // Saving and reopening shows the edited package can still be written and read,
                    // not only held in memory.
                    using (var saved = new MemoryStream(package.GetAsByteArray()))
                    using (var reread = new ExcelPackage(saved))
                        Assert.Equal("Режим 1", reread.Workbook.Worksheets.First().Cells[4, 2].Text);
                }
            }
        }

        [Fact]
        public void AirAmountWorkbookThatCannotBeSavedIsReported()
        {
            var template = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            // The folder part is a new GUID that is never created.
            var target = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "air.xlsx");
            try
            {
                using (var package = new ExcelPackage())
                {
                    package.Workbook.Worksheets.Add("Факторы");
                    package.SaveAs(new FileInfo(template));
                }

                // The target's folder doesn't exist, so the workbook can't be written there.
                var export = new CalculationAmountAir(template, target, new List<BRASAREX.WelmeRen.Common.AmountAirSectionModel>());
                Assert.ThrowsAny<Exception>(() => export.ExportToExcel());
                Assert.False(File.Exists(target));
            }
            finally
            {
                // Only the template is deleted; the target is expected never to be written.
                File.Delete(template);
            }
        }
    }
}
