/*
 * Writes a small legacy plan file and reads it with DataSet.ReadXml after loading the provider's
 * XML schema resource. It then checks that each table's values come out in typed columns. One row
 * each of layers, airways, end nodes, equipment and views is enough to check the types.
 */
using System;
using System.Data;
using System.IO;
using BRASAREX.LegacyDataProvider.Properties;
using Xunit;

namespace BRASAREX.Tests.LegacyDataProvider
{
    /// <summary>
    /// A legacy plan file (*.pla) read into the provider's data set with the provider's own schema:
    /// typed airway, end-node, equipment and frame columns.
    /// </summary>
    public class PlaFileTests
    {
        [Fact]
        public void PlanIsReadWithTypedColumns()
        {
            var from = Guid.NewGuid();
            var pla =
                "<NetDataSet>" +
                "<Layers><ID>0</ID><Name>Горизонт -300</Name><Color>#ff0000</Color></Layers>" +
                "<Ribs><id>5</id><Width>2</Width><IsPlaned>true</IsPlaned><fromNodeId>" + from + "</fromNodeId><IDLayer>0</IDLayer><IDLevel>0</IDLevel><Unknown>1</Unknown></Ribs>" +
                "<RibEndNodes><id>" + from + "</id><x>10.5</x><y>-3</y><layerId>0</layerId><layerLevelIndex>0</layerLevelIndex></RibEndNodes>" +
                "<SubItems><ribID>5</ribID><segmentID>0</segmentID><type>20</type><scale>1.5</scale><isReverse>false</isReverse></SubItems>" +
                "<Views><Description>Общий вид</Description><x>0</x><y>0</y><width>190</width><height>160</height></Views>" +
                "</NetDataSet>";
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pla");
            File.WriteAllText(file, pla);
            try
            {
                // The file uses the provider's extension, .pla, which is checked here.
                Assert.Equal(".pla", new BRASAREX.LegacyDataProvider.LegacyDataProvider().FileExtension);
                var data = new DataSet();
                // The schema must be read before the data: with no schema, ReadXml infers every
                // column as a string, and the casts below would fail.
                data.ReadXmlSchema(new StringReader(Resources.schema));
                using (var stream = File.OpenRead(file))
                    data.ReadXml(stream);

                var rib = data.Tables["Ribs"].Rows[0];
                // Each cast needs the column type from the schema: id and Width as int, IsPlaned
                // as bool, fromNodeId as Guid.
                Assert.Equal((5, 2, true, from, 0), ((int)rib["id"], (int)rib["Width"], (bool)rib["IsPlaned"], (Guid)rib["fromNodeId"], (int)rib["IDLevel"]));
                // IsBlack is a schema column that the file does not contain, so its cell is
                // DBNull.
                Assert.True(rib["IsBlack"] is DBNull);
                var node = data.Tables["RibEndNodes"].Rows[0];
                Assert.Equal((from, 10.5, -3.0), ((Guid)node["id"], (double)node["x"], (double)node["y"]));
                var item = data.Tables["SubItems"].Rows[0];
                Assert.Equal((5, 20, 1.5, false), ((int)item["ribID"], (int)item["type"], (double)item["scale"], (bool)item["isReverse"]));
                var view = data.Tables["Views"].Rows[0];
                // The view's width and height are doubles even though the file writes them as
                // whole numbers.
                Assert.Equal(("Общий вид", 190.0, 160.0), ((string)view["Description"], (double)view["width"], (double)view["height"]));
                Assert.Equal("Горизонт -300", data.Tables["Layers"].Rows[0]["Name"]);
            }
            finally { File.Delete(file); }
        }
    }
}
