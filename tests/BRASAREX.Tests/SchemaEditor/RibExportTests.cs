/*
 * Drives private steps of RibExportTask through reflection, since the full export needs airways
 * from the scene. One test swaps IoC's private language service for a proxy that answers with the
 * export form's English texts. It builds the header row and table for the all-parameters template
 * in a new workbook, saves it, and reopens the file to read the headers and count the columns. The
 * other test sets the current culture to Russian and checks that a station value written with a
 * decimal point still reaches the cell as that number. Both tests put back what they change in
 * finally blocks.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using BRASAREX.SchemaEditor;
using BRASAREX.WelmeRen.Common;
using ClosedXML.Excel;
using Xunit;

namespace BRASAREX.Tests.SchemaEditor
{
    /// <summary>
    /// Export of airway data to Excel. The rows come from the scene's airways, whose interfaces
    /// hold WPF types, so here the export's workbook steps run without airways: the header row
    /// and the table that the chosen parameters give, and the conversion of a station's value.
    /// </summary>
    [Collection("IoC")]
    public class RibExportTests
    {
        /// <summary>
        /// English texts of the export form's text module.
        /// </summary>
        public class EnglishTexts : DispatchProxy
        {
            /// <summary>
            /// Answers only the two members the export calls: the IsEnglish getter reports true,
            /// and Text looks the id up in ExportRibDataFormText under the English language id. Any
            /// other call throws NotSupportedException with the member's name, so an unexpected
            /// dependency shows up at once.
            /// </summary>
            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                switch (targetMethod.Name)
                {
                    case "get_IsEnglish":
                        return true;
                    case nameof(IUILanguageService.Text):
                        return new ExportRibDataFormText().Text((Guid)args[0], EnglishUILanguage.IdValue);
                    default:
                        throw new NotSupportedException(targetMethod.Name);
                }
            }
        }

        /// <summary>
        /// Finds a non-public method of RibExportTask by name, instance or static, and invokes it
        /// on task, which is null for a static method.
        /// </summary>
        private static object Call(object task, string method, params object[] args)
        {
            try
            {
                return typeof(RibExportTask).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static)
                    .Invoke(task, args);
            }
            catch (TargetInvocationException e)
            {
                // Rethrows the exception the invoked method raised, so the test sees that
                // exception instead of the reflection wrapper.
                throw e.InnerException;
            }
        }

        [Fact]
        public void AllParametersTemplateGivesAColumnForEachParameterOfTheForm()
        {
            IoC.SkipAssemblyLoading = true;
            // The language service lives in a private static field of IoC. The old value is kept
            // and restored in finally, so other tests in the IoC collection see it unchanged.
            var language = typeof(IoC).GetField("_language", BindingFlags.NonPublic | BindingFlags.Static);
            var previous = language.GetValue(null);
            language.SetValue(null, DispatchProxy.Create<IUILanguageService, EnglishTexts>());
            var fileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            try
            {
                var task = new RibExportTask { ExportedParameters = new ExportAllDataTemplate().ExportedParameters };
                using (var workbook = new XLWorkbook())
                {
                    // As Export does, for a scheme without airways.
                    var worksheet = workbook.Worksheets.Add("Airway parameters");
                    Call(task, "CreateTableHeaders", worksheet);
                    Call(task, "FormatDataAsTable", worksheet, 0);
                    workbook.SaveAs(fileName);
                }

                using (var workbook = new XLWorkbook(fileName))
                {
                    // Header texts are trimmed before comparing. The count of 51 must match both
                    // the used header cells and the columns of the single table, which keeps the
                    // header row and the table's width in step.
                    var headers = workbook.Worksheet(1).Row(1).CellsUsed().Select(c => c.GetString().Trim()).ToList();
                    Assert.Equal(new[] { "Name", "Number", "From node", "To node", "Length" }, headers.Take(5));
                    Assert.Contains("NO2 concentration at the measuring station, %", headers);
                    Assert.Equal("Volume", headers.Last());
                    Assert.Equal(51, headers.Count);
                    Assert.Equal(51, workbook.Worksheet(1).Tables.Single().ColumnCount());
                }
            }
            finally
            {
                language.SetValue(null, previous);
                File.Delete(fileName);
            }
        }

        [Fact]
        public void StationValueStoredWithDecimalPointIsExportedInRussianCulture()
        {
            var culture = CultureInfo.CurrentCulture;
            // Russian culture writes decimals with a comma, so "0.75" parsed under it would not
            // give 0.75. The assertion below checks that DoubleValueToExcel still stores the
            // number 0.75.
            CultureInfo.CurrentCulture = new CultureInfo("ru-RU");
            try
            {
                using (var workbook = new XLWorkbook())
                {
                    var cell = workbook.Worksheets.Add("Airway parameters").Cell(2, 1);
                    // A CH4 reading as the ventilation journal stores it.
                    Call(null, "DoubleValueToExcel", cell, "0.75", Guid.Empty);
                    Assert.Equal(0.75, cell.GetDouble());
                }
            }
            finally
            {
                // Restores the caller's culture even if the conversion throws.
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
