using System.Globalization;
using System.Threading;
using BRASAREX.ContourLines;
using BRASAREX.Note;
using BRASAREX.WelmeRen.Common;
using Northward.Options;
using Xunit;

namespace BRASAREX.Tests.SchemeObjects
{
    /// <summary>
    /// Scheme objects: the options new notes and north-arrow letters take, the contour marks on
    /// airways, and the millimetre snapping that resizing boreholes and images rests on.
    /// </summary>
    [Collection("IoC")]
    public class SchemeObjectTests
    {
        /// <summary>
        /// Note options: with nothing stored a new note has a background and a 5 mm font; what the
        /// options form sets is saved through the settings store and read back under any locale.
        /// </summary>
        [Fact]
        public void NoteOptionsAreSavedAndReadBack()
        {
            TestOptions.Default.Reset();
            var options = NoteOptions.Default;
            Assert.True(options.DefaultHasBackground);
            Assert.False(options.DefaultFontIsBold);
            Assert.Equal(5.0, options.DefaultFontSize.FromPixelToMm(), 6);
            Assert.Equal("GOST type A", options.DefaultFontFamily);

            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
            try
            {
                options.DefaultHasBackground = false;
                options.DefaultFontIsBold = true;
                options.DefaultFontSize = 12.5;
                options.DefaultFontFamily = "Arial";
                options.Save();
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }

            Assert.Equal("12.5", TestOptions.Default.Saved["Note.DefaultFontSize"]);
            Assert.False(options.DefaultHasBackground);
            Assert.True(options.DefaultFontIsBold);
            Assert.Equal(12.5, options.DefaultFontSize);
            Assert.Equal("Arial", options.DefaultFontFamily);
        }

        /// <summary>
        /// North-arrow letter options: the letter's default size is 5 mm until one is saved.
        /// </summary>
        [Fact]
        public void NorthwardLetterSizeIsSavedAndReadBack()
        {
            TestOptions.Default.Reset();
            Assert.Equal(5.0, LetterOptions.Default.DefaultFontSize.FromPixelToMm(), 6);

            LetterOptions.Default.DefaultFontSize = 20;
            LetterOptions.Default.Save();

            Assert.Equal(20, LetterOptions.Default.DefaultFontSize);
            Assert.Equal("20", TestOptions.Default.Saved["Northward.DefaultFontSize"]);
        }

        /// <summary>
        /// Contour (hachure) marks are a general-purpose item of code 65 that lies along the
        /// airway's segment.
        /// </summary>
        [Fact]
        public void ContourMarksLieAlongTheAirway()
        {
            TemplateSettings.Default.ResetRibItems();
            var marks = new Бергштрихи();

            Assert.Equal(65, marks.Code);
            Assert.True(marks.HasPropertyEnabled(RibItemTemplateBase.IsAlignedAlongSegmentProperty));
            Assert.True(marks.HasPropertyEnabled(RibItemTemplateBase.IsGeneralPurposeProperty));
            Assert.False(marks.HasPropertyEnabled(RibItemTemplateBase.IsBulkheadProperty));
        }

        /// <summary>
        /// A borehole's pillar radius and an image's size, when dragged or scaled, snap to whole
        /// millimetres (kept in pixels).
        /// </summary>
        [Fact]
        public void ResizedLengthsSnapToWholeMillimetres()
        {
            Assert.Equal(105.0, 105.4.FromMmToPixel().RoundPixelsToMms().FromPixelToMm(), 6);
            Assert.Equal(13.0, 12.6.FromMmToPixel().RoundPixelsToMms().FromPixelToMm(), 6);
        }
    }
}
