using System;
using System.IO;
using System.Xml;
using BRASAREX.AeroNetDataProvider;
using Xunit;

namespace BRASAREX.Tests.AeroNetDataProvider
{
    /// <summary>
    /// An AeroNet network file's records read into their DTOs: nodes, airways and their intermediate
    /// nodes (the whole set holds WPF colours in its layers, so the records are read one by one).
    /// </summary>
    public class NetDataSetDtoTests
    {
        private static T Read<T>(T dto, string xml) where T : DataTransferObject
        {
            using (var reader = new XmlTextReader(new StringReader(xml)) { XmlResolver = null })
            {
                reader.MoveToContent();
                dto.ReadXml(reader);
            }
            return dto;
        }

        [Fact]
        public void NetworkRecordsAreReadFromAeroNetFile()
        {
            var node = Read(new NodeDto(), "<Nodes><id>2</id><x>120.5</x><y>-40</y><atmosphericPressure>101325</atmosphericPressure></Nodes>");
            // A column of a newer version inside a record is skipped.
            var rib = Read(new RibDto(), "<Ribs><id>7</id><firstNodeID>1</firstNodeID><secondNodeID>2</secondNodeID><name>Штрек 1</name>" +
                "<length>130</length><crossSectionArea>12.5</crossSectionArea><ribComment>новое поле</ribComment>" +
                "<ribResistanceCalculationMethod>3</ribResistanceCalculationMethod><ribDirectResistance>0.015</ribDirectResistance></Ribs>");
            var inner = Read(new RibInnerNodeDto(), "<IntermediateNodes><ribID>7</ribID><x>60</x><y>-10</y></IntermediateNodes>");

            Assert.Equal((2, 120.5, -40.0, 101325.0), (node.Id, node.X, node.Y, node.ReducedPressure));
            Assert.Equal((7, 1, 2, "Штрек 1", 130.0, 12.5, 3, 0.015), (rib.Id, rib.FromNodeId, rib.ToNodeId, rib.Name, rib.Length, rib.CrossSectionArea, rib.ResistanceCalculationMethodIndex, rib.UserDefinedResistance));
            Assert.Equal((7, 60.0, -10.0), (inner.RibId, inner.X, inner.Y));
        }

        [Fact]
        public void FileOfAnotherFormatIsRefused()
        {
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".aero_net");
            File.WriteAllText(file, "not xml");
            try
            {
                var provider = new DataProvider();

                Assert.False(provider.Load(file));
                Assert.Null(provider.FileName);
            }
            finally { File.Delete(file); }
        }
    }
}
