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
            foreach (var resourceName in new[] { new VentModeQReport().ReportTemplateResourceName, new DeadEndInoperativeRibsReport().ReportTemplateResourceName })
            {
                using (var stream = typeof(VentModeQReport).Assembly.GetManifestResourceStream(resourceName))
                using (var package = new ExcelPackage(stream))
                {
                    var sheet = package.Workbook.Worksheets.First();
                    sheet.Cells[4, 2].Value = "Режим 1";
                    sheet.Cells[1, 1, 1, 4].Merge = true;
                    using (var saved = new MemoryStream(package.GetAsByteArray()))
                    using (var reread = new ExcelPackage(saved))
                        Assert.Equal("Режим 1", reread.Workbook.Worksheets.First().Cells[4, 2].Text);
                }
            }
        }
    }
}
