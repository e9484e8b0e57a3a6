/*
 * Round-trips print templates through the shared PrintTemplatesService.Default. Two templates are
 * added and one is selected, then the service writes them to a temporary file, is emptied and
 * reads the file back. After that, every field of the selected template and the empty copy count
 * of the other must match what was written. The service is a shared default instance, so the test
 * clears it at the end, and a failing run does not leave templates behind.
 */
using System;
using System.IO;
using System.Linq;
using BRASAREX.PrintEngine;
using Xunit;

namespace BRASAREX.Tests.PrintEngine
{
    /// <summary>
    /// Print templates are kept as one XML data document (saved with the scheme) and read back whole.
    /// </summary>
    public class PrintTemplatesTests
    {
        /// <summary>
        /// Builds a template with a fresh Id and the same fixed settings apart from name and copy
        /// count, so the final assertion can compare each field against these literals.
        /// LandscapePageOrientation is set and PortraitPageOrientation is not, and the read-back
        /// expects the latter false.
        /// </summary>
        private static PrintTemplateModel Template(string name, int? copyCount) => new PrintTemplateModel
        {
            Id = Guid.NewGuid(),
            Name = name,
            Scale = 0.75,
            CurrentPrinter = "Plotter A0",
            PageRangeStr = "1-3,5",
            CopyCount = copyCount,
            LandscapePageOrientation = true,
            PageOrientationVisibility = true,
            CurrentPaper = "A3",
            PaperWidthInMms = 297,
            PaperHeightInMms = 420,
            SceneHorizontalOffset = -12.5,
            LeftPageMargin = 10,
            BottomPageMargin = 7.5,
            MarkPageNumbers = true,
            PageNumberFormat = PageNumberFormats.PageNumberOfCount,
            PageNumberLocation = PageNumberLocations.TopCenter,
        };

        [Fact]
        public void TemplatesSurviveSavingAndLoading()
        {
            var service = PrintTemplatesService.Default;
            var sheets = Template("Sheets", 2);
            // A template may leave the copy count empty.
            var noCopies = Template("No copies", null);
            service.AddTemplate(sheets);
            service.AddTemplate(noCopies);
            // Selection is saved as well: the read-back checks IsSelected on this template.
            service.SetSelectedTemplate(sheets.Id);
            var fileName = Path.GetTempFileName();
            try
            {
                service.SaveToFile(fileName);
                service.ClearAll();
                Assert.Empty(service.Templates);

                service.LoadFromFile(fileName);

                // The loaded list is expected in a different order from insertion, with "No
                // copies" first although it was added second.
                Assert.Equal(new[] { "No copies", "Sheets" }, service.Templates.Select(t => t.Name));
                var read = service.Templates.Single(t => t.Id == sheets.Id);
                Assert.Equal(
                    (0.75, "Plotter A0", "1-3,5", (int?)2, true, false, "A3", 297.0, 420.0, -12.5, 10.0, 7.5, true, PageNumberFormats.PageNumberOfCount, PageNumberLocations.TopCenter, true),
                    (read.Scale, read.CurrentPrinter, read.PageRangeStr, read.CopyCount, read.LandscapePageOrientation, read.PortraitPageOrientation, read.CurrentPaper, read.PaperWidthInMms, read.PaperHeightInMms, read.SceneHorizontalOffset, read.LeftPageMargin, read.BottomPageMargin, read.MarkPageNumbers, read.PageNumberFormat, read.PageNumberLocation, read.IsSelected));
                Assert.Null(service.Templates.Single(t => t.Id == noCopies.Id).CopyCount);
            }
            finally
            {
                // Clears the shared service even when an assertion fails, so later tests start
                // without these templates.
                service.ClearAll();
                File.Delete(fileName);
            }
        }
    }
}
