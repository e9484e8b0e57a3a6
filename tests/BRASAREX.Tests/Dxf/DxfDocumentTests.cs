/*
 * Tests the DXF reader and writer on text made of alternating group-code and value lines. Read
 * parses a string through DxfStringReader and reports success. Write renders a document through a
 * StreamWriter into UTF-8 text. CheckEntities holds the expected line and polyline, so the same
 * checks run before and after a round trip. Further tests cover a closed polyline, malformed
 * input, and a document built in code from a header, a layer table and entities.
 */
using System.IO;
using System.Linq;
using BRASAREX.Dxf;
using Xunit;

namespace BRASAREX.Tests.Dxf
{
    public class DxfDocumentTests
    {
        /// <summary>
        /// Each entity's pairs follow its 0 line: 5 is the handle, 8 the layer, 10/20/30 and
        /// 11/21/31 the line's end points, 38 the polyline elevation, and repeated 10/20 pairs its
        /// vertices.
        /// </summary>
        private const string Source =
            "0\nSECTION\n2\nHEADER\n9\n$ACADVER\n1\nAC1009\n0\nENDSEC\n" +
            "0\nSECTION\n2\nENTITIES\n" +
            "0\nLINE\n5\n1A\n8\nRibs\n10\n1.5\n20\n2\n30\n-3\n11\n10\n21\n20.25\n31\n0\n" +
            "0\nARC\n5\n1B\n8\nRibs\n10\n5\n20\n5\n30\n0\n40\n2\n50\n0\n51\n90\n" +
            "0\nLWPOLYLINE\n5\n1C\n8\nWalls\n38\n7\n10\n0\n20\n0\n10\n4\n20\n0\n10\n4\n20\n3\n" +
            "0\nENDSEC\n0\nEOF";

        private static DxfDocument Read(string text, out bool ok)
        {
            var document = new DxfDocument();
            // ReadDxf returns false on bad input but still leaves whatever it parsed in the
            // document, which the malformed-input test inspects.
            ok = document.ReadDxf(new DxfStringReader(text));
            return document;
        }

        private static string Write(DxfDocument document)
        {
            using (var stream = new MemoryStream())
            {
                var writer = new StreamWriter(stream);
                document.WriteDxf(writer);
                // Flush moves the writer's buffered text into the stream; without it, ToArray
                // could miss the end of the output.
                writer.Flush();
                return System.Text.Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        private static void CheckEntities(DxfDocument document)
        {
            var entities = document.Sections.Select(s => s.Content).OfType<DxfEntities>().Single().Entities;

            // The entities reader takes lines and polylines; the ARC between them is passed over.
            Assert.Equal(2, entities.Count);
            var line = entities.OfType<DxfLine>().Single();
            Assert.Equal("1A", line.Id);
            Assert.Equal("Ribs", line.Layer);
            Assert.Equal((1.5, 2.0, -3.0), (line.FromX, line.FromY, line.FromZ));
            Assert.Equal((10.0, 20.25, 0.0), (line.ToX, line.ToY, line.ToZ));

            var polyline = entities.OfType<DxfLWPolyline>().Single();
            Assert.Equal("Walls", polyline.Layer);
            Assert.Equal(7.0, polyline.Z);
            // Vertices are sorted so the check does not depend on the order that the reader or the
            // writer keeps them in.
            var points = polyline.Vertices.Select(v => (v.X, v.Y)).OrderBy(p => p.X).ThenBy(p => p.Y).ToArray();
            Assert.Equal(new[] { (0.0, 0.0), (4.0, 0.0), (4.0, 3.0) }, points);
        }

        [Fact]
        public void ReadsEntitiesAndReadsBackWhatItWrote()
        {
            var document = Read(Source, out var ok);
            Assert.True(ok);
            Assert.Equal(2, document.Sections.Count);
            // The header section is kept as a section, but reading gives it no content object.
            Assert.Null(document.Sections[0].Content);
            CheckEntities(document);

            var written = Write(document);
            // Line breaks are normalised first, so the check holds whatever line ending the writer
            // uses.
            Assert.EndsWith("0\nEOF", written.Replace("\r\n", "\n"));
            var again = Read(written, out var okAgain);
            Assert.True(okAgain);
            CheckEntities(again);
        }

        [Fact]
        public void LightweightPolylineThatRevisitsAPointIsWrittenWhole()
        {
            // A closed outline: the last vertex is the first one again.
            var document = Read("0\nSECTION\n2\nENTITIES\n" +
                "0\nLWPOLYLINE\n5\n1C\n8\nWalls\n38\n0\n10\n0\n20\n0\n10\n4\n20\n0\n10\n4\n20\n3\n10\n0\n20\n0\n" +
                "0\nENDSEC\n0\nEOF", out var ok);
            Assert.True(ok);

            var written = Write(document).Replace("\r\n", "\n");
            // The written polyline carries its vertex count, 90 then 4, ahead of the elevation,
            // and then all four vertex pairs including the repeated first one, so a revisited
            // point is not merged away.
            Assert.Contains("0\nLWPOLYLINE\n5\n1C\n8\nWalls\n90\n4\n38\n0\n10\n0\n20\n0\n10\n4\n20\n0\n10\n4\n20\n3\n10\n0\n20\n0\n", written);
        }

        [Fact]
        public void MalformedInputIsReported()
        {
            // A coordinate that is no number fails the read, and the section that holds it is dropped.
            var badNumber = Read(Source.Replace("21\n20.25", "21\nabc"), out var ok);
            Assert.False(ok);
            Assert.Empty(badNumber.Sections.Select(s => s.Content).OfType<DxfEntities>());
            // Of the two sections, only the header is left.
            Assert.Single(badNumber.Sections);

            // A document without the closing 0/EOF pair is not complete.
            Read(Source.Substring(0, Source.Length - "0\nEOF".Length), out var okWithoutEof);
            Assert.False(okWithoutEof);
        }

        [Fact]
        public void HeaderTablesAndTextAreWrittenSoTheDocumentReadsBack()
        {
            // The sections the schema export writes: header, layer table, then entities with a text.
            var header = new DxfHeader();
            var version = new DxfHeaderVariable { Name = "$ACADVER" };
            version.AddValue(new DxfValue { Code = 1, Value = "AC1009" });
            header.AddVariable(version);
            var tables = new DxfTables();
            tables.AddTable(new DxfTable
            {
                LayerBlockHeaderContent = new LayerBlock { Id = "1", IsHeaderBlock = true, BlockCountElements = 1 },
                LayerBlockContents = { new LayerBlock { Id = "2", ColorIndex = 8, LineTypeName = "Continuous", LayerName = "Ribs" } }
            });
            var entities = new DxfEntities();
            // Y and Z are left unset and are written as 0; the height goes out under 40, the text
            // value under 1 and the rotation under 50.
            entities.AddEntity(new DxfText { Id = "3", Layer = "Ribs", X = 1.5, Height = 2, RotationAngle = -90, Value = "0" });
            entities.AddEntity(new DxfLine { Id = "4", Layer = "Ribs", ToX = 10 });
            var document = new DxfDocument();
            document.AddSection(new DxfSection { Content = header });
            document.AddSection(new DxfSection { Content = tables });
            document.AddSection(new DxfSection { Content = entities });

            var written = Write(document).Replace("\r\n", "\n");
            Assert.StartsWith("0\nSECTION\n2\nHEADER\n9\n$ACADVER\n1\nAC1009\n0\nENDSEC\n0\nSECTION\n2\nTABLES\n0\nTABLE\n2\nLAYER\n", written);
            Assert.Contains("0\nTEXT\n5\n3\n8\nRibs\n10\n1.5\n20\n0\n30\n0\n40\n2\n1\n0\n50\n-90\n", written);

            var again = Read(written, out var ok);
            Assert.True(ok);
            Assert.Equal(3, again.Sections.Count);
            var line = again.Sections.Select(s => s.Content).OfType<DxfEntities>().Single().Entities.OfType<DxfLine>().Single();
            // The line written with only ToX set comes back with its handle and its end X intact.
            Assert.Equal(("4", 10.0), (line.Id, line.ToX));
        }
    }
}
