/*
 * Builds small Word bodies in memory in which a BookmarkStart and the BookmarkEnd with the same Id
 * enclose old text. Each test calls SetBookmarkText and compares every remaining paragraph's
 * InnerText.
 */
using System.Linq;
using BRASAREX.WelmeRen.Common;
using DocumentFormat.OpenXml.Wordprocessing;
using Document = DocumentFormat.OpenXml.Wordprocessing.Document;
using Xunit;

namespace BRASAREX.Tests.WelmeRenCommon
{
    /// <summary>
    /// Reports fill their Word templates by replacing the text of named bookmarks.
    /// </summary>
    public class WordDocExtensionsTests
    {
        static Paragraph Para(params DocumentFormat.OpenXml.OpenXmlElement[] items) => new Paragraph(items);

        /// <summary>
        /// A Run holding a single Text element, so InnerText equals the given string.
        /// </summary>
        static Run Text(string text) => new Run(new Text(text));

        [Fact]
        public void BookmarkEndingInALaterParagraphHasAllItsOldTextReplaced()
        {
            var document = new Document(new Body(
                Para(Text("Notes: "), new BookmarkStart { Id = "1", Name = "WingNotes" }, Text("first")),
                Para(Text("second")),
                Para(Text("third"), new BookmarkEnd { Id = "1" }, Text(" end")),
                Para(Text("after"))));

            Assert.True(document.SetBookmarkText("WingNotes", "Wing 2 joins wing 3"));

            // The new text follows the BookmarkStart, the enclosed middle paragraph is removed,
            // and the third paragraph keeps only the text after BookmarkEnd.
            Assert.Equal(new[] { "Notes: Wing 2 joins wing 3", " end", "after" },
                document.Body.Elements<Paragraph>().Select(p => p.InnerText));
        }

        [Fact]
        public void BookmarkOverAWholeParagraphHasItsTextReplaced()
        {
            var document = new Document(new Body(
                Para(new BookmarkStart { Id = "1", Name = "WingNotes" }, Text("Template text")),
                Para(new BookmarkEnd { Id = "1" }, Text("next"))));

            Assert.True(document.SetBookmarkText("WingNotes", "Wing 2 joins wing 3"));

            // The bookmark starts the paragraph, so only the new text remains, and the paragraph
            // holding BookmarkEnd keeps "next".
            Assert.Equal(new[] { "Wing 2 joins wing 3", "next" },
                document.Body.Elements<Paragraph>().Select(p => p.InnerText));
        }
    }
}
