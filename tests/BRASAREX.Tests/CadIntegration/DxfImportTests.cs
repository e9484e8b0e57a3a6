/*
 * Builds a schema from DXF text: DxfDocument reads it through DxfStringReader, and
 * DxfToXmlConverter turns the entities on the added layers into a CadSchema of ribs, end nodes and
 * inner nodes. In the Source text, group code 8 gives the layer, 10/20/30 a start or vertex point,
 * 11/21/31 a line's end and 38 a polyline's elevation. The tests check how ends are joined, how a
 * zero-length line and a missing layer are handled, and that the schema survives writing to XML
 * and reading back.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using BRASAREX.CadIntegration;
using BRASAREX.Dxf;
using Xunit;

namespace BRASAREX.Tests.CadIntegration
{
    public class DxfImportTests
    {
        // Two lines meeting within the merge distance, a lightweight polyline (elevation 5) going on from
        // the second line's end, and a line on a layer that is not imported.
        private const string Source =
            "0\nSECTION\n2\nENTITIES\n" +
            "0\nLINE\n5\n1\n8\nRibs\n10\n0\n20\n0\n30\n0\n11\n10\n21\n0\n31\n0\n" +
            "0\nLINE\n5\n2\n8\nRibs\n10\n10.005\n20\n0\n30\n0\n11\n10\n21\n10\n31\n5\n" +
            "0\nLWPOLYLINE\n5\n3\n8\nRibs\n38\n5\n10\n10\n20\n10\n10\n20\n20\n10\n10\n20\n20\n20\n" +
            "0\nLINE\n5\n4\n8\nWalls\n10\n0\n20\n0\n30\n0\n11\n0\n21\n50\n31\n0\n" +
            "0\nENDSEC\n0\nEOF";

        private static CadSchema Convert()
        {
            var document = new DxfDocument();
            Assert.True(document.ReadDxf(new DxfStringReader(Source)));
            // Only the Ribs layer is added, so the fourth entity, which is on Walls, gives no rib.
            return new DxfToXmlConverter().AddLayer("Ribs").Convert(document);
        }

        [Fact]
        public void LinesAndPolylinesOfTheChosenLayersBecomeRibsJoinedAtCoincidentEnds()
        {
            var schema = Convert();

            Assert.Equal(3, schema.RibCount);
            // Worked through: the ends are (0,0,0), the point shared with the second line (which
            // starts 0.005 from the first line's end at 10,0), (10,10,5) and (20,20,5). The
            // polyline's middle vertex is an inner node, not an end node.
            Assert.Equal(4, schema.EndNodeCount);
            var first = schema.Rib(1);
            var second = schema.Rib(2);
            var polyline = schema.Rib(3);
            Assert.Equal(first.ToNodeId, second.FromNodeId);
            Assert.Equal(second.ToNodeId, polyline.FromNodeId);
            var end = schema.EndNode(polyline.ToNodeId);
            Assert.Equal((20.0, 20.0, 5.0), (end.X, end.Y, end.Z));
            var inner = polyline.InnerNodes.Single();
            Assert.Equal((20.0, 10.0, 5.0), (inner.X, inner.Y, inner.Z));
        }

        [Fact]
        public void ZeroLengthLineKeepsTwoEndNodesAndNoLayerGivesAnEmptySchema()
        {
            var document = new DxfDocument();
            Assert.True(document.ReadDxf(new DxfStringReader(
                "0\nSECTION\n2\nENTITIES\n0\nLINE\n5\n1\n8\nRibs\n10\n1\n20\n1\n30\n0\n11\n1\n21\n1\n31\n0\n0\nENDSEC\n0\nEOF")));

            var rib = new DxfToXmlConverter().AddLayer("Ribs").Convert(document).Ribs.Single();
            // Both ends lie at (1,1,0), yet they still get two end node ids.
            Assert.NotEqual(rib.FromNodeId, rib.ToNodeId);
            Assert.Equal(0, new DxfToXmlConverter().Convert(document).RibCount);
        }

        [Fact]
        public void SchemaWrittenAsXmlReadsBack()
        {
            var schema = Convert();
            var stream = new MemoryStream();
            // Disposing the writer closes the stream, and ToArray still returns its bytes after
            // that.
            using (var writer = new XmlTextWriter(stream, Encoding.Unicode))
            {
                schema.WriteXml(writer);
            }

            var read = new CadSchema();
            read.ReadXml(new XmlTextReader(new MemoryStream(stream.ToArray())) { XmlResolver = null });

            Assert.Equal(schema.RibCount, read.RibCount);
            Assert.Equal(schema.EndNodeCount, read.EndNodeCount);
            Assert.Equal(schema.Rib(3).ToNodeId, read.Rib(3).ToNodeId);
            Assert.Equal(5.0, read.EndNode(read.Rib(3).ToNodeId).Z);
            Assert.Single(read.Rib(3).InnerNodes);
        }
    }
}
