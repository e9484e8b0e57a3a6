using System;
using System.IO;
using BRASAREX.AirRequirements;
using BRASAREX.WelmeRen.Common;
using ClosedXML.Excel;
using OfficeOpenXml;
using Xunit;

namespace BRASAREX.Tests.AirRequirements
{
    /// <summary>
    /// The face passport (mine-section report "Паспорт проветривания"): the values gathered from a
    /// section's components written into the template's "Паспорт забоя" sheet and the file read back.
    /// The template isn't in the repository; the test makes one. Collecting the values needs a
    /// MineSection (WPF colours), so the test gives them as the report would have gathered them.
    /// </summary>
    public class FacePassportTests
    {
        [Fact]
        public void PassportValuesLandInTheTemplateCellsAndReplaceAnOldFile()
        {
            var template = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            var result = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            try
            {
                // Made as Excel makes it (no namespace prefix); a prefixed sheet is written back unreadable.
                using (var package = new ExcelPackage())
                {
                    package.Workbook.Worksheets.Add("Титул").Cells["A1"].Value = "Паспорт";
                    package.Workbook.Worksheets.Add("Паспорт забоя").Cells["B158"].Value = "Площадь сечения, м2";
                    package.SaveAs(new FileInfo(template));
                }
                File.WriteAllText(result, "old");

                // Welding in 12.5 m2, 40 m; 8 people; CO 0.5 m3/min (the report writes 0.5 * 60 = 30);
                // two parallel fans on a flexible duct of 300 m, 0.8 m.
                var model = new PassportVentilationModel
                {
                    C29 = "Блок 3", C605 = "Блок 3", C158 = 12.5, C159 = 40, C161 = 8, C163 = 22, C172 = 30,
                    C182 = "Арочное", C322 = "Гибкий", C329 = 300, C330 = 0.8, C331 = 2, C332 = 1,
                    C372D = "ВМ-6", C372F = 2, C372H = 1
                };
                new PassportVentilationExporter(template, result, model).ExportToExcel();

                using (var workbook = new XLWorkbook(result))
                {
                    var sheet = workbook.Worksheet("Паспорт забоя");
                    Assert.Equal("Блок 3", sheet.Cell("C29").GetString());
                    Assert.Equal("Блок 3", sheet.Cell("C605").GetString());
                    Assert.Equal(12.5, sheet.Cell("J158").GetDouble());
                    Assert.Equal(40, sheet.Cell("J159").GetDouble());
                    Assert.Equal(8, sheet.Cell("J161").GetDouble());
                    Assert.Equal(22, sheet.Cell("J163").GetDouble());
                    Assert.Equal(30, sheet.Cell("J172").GetDouble());
                    Assert.Equal("Арочное", sheet.Cell("F182").GetString());
                    Assert.Equal("Гибкий", sheet.Cell("H322").GetString());
                    Assert.Equal(300, sheet.Cell("J329").GetDouble());
                    Assert.Equal(0.8, sheet.Cell("J330").GetDouble());
                    Assert.Equal(2, sheet.Cell("J331").GetDouble());
                    Assert.Equal(1, sheet.Cell("J332").GetDouble());
                    Assert.Equal("ВМ-6", sheet.Cell("D372").GetString());
                    Assert.Equal(2, sheet.Cell("F372").GetDouble());
                    Assert.Equal(1, sheet.Cell("H372").GetDouble());
                    // The template's own text stays.
                    Assert.Equal("Площадь сечения, м2", sheet.Cell("B158").GetString());
                    Assert.Equal("Паспорт", workbook.Worksheet("Титул").Cell("A1").GetString());
                }
            }
            finally
            {
                File.Delete(template);
                File.Delete(result);
            }
        }

        [Fact]
        public void MissingTemplateIsReportedWithItsPathAndWritesNothing()
        {
            var template = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            var result = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");

            var error = Assert.ThrowsAny<Exception>(() =>
                new PassportVentilationExporter(template, result, new PassportVentilationModel()).ExportToExcel());

            Assert.Contains(template, error.Message);
            Assert.False(File.Exists(result));
        }

        [Fact]
        public void ComponentNumbersReadWithEitherDecimalMarkAndBadTextReadsZero()
        {
            // The report reads every number of a component's fields through GetDouble.
            Assert.Equal(12.5, CommonUtils.GetDouble("12.5"));
            Assert.Equal(12.5, CommonUtils.GetDouble("12,5"));
            Assert.Equal(0, CommonUtils.GetDouble(null));
            Assert.Equal(0, CommonUtils.GetDouble("12 м"));
        }
    }
}
