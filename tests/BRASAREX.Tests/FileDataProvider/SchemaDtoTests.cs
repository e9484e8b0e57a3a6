/*
 * Round-trips the scheme's XML data objects through WriteToString and TryToReadFromString. One is
 * an airway with custom fields, an inner node and a fan whose vent mode fields nest by object
 * type, mode id and field name. The others are scheme options whose values are either plain text
 * or XML markup. TryToReadFromString reports success and fills the object it is called on.
 */
using System;
using System.Linq;
using BRASAREX.FileDataProvider;
using BRASAREX.WelmeRen.Common;
using Xunit;

namespace BRASAREX.Tests.FileDataProvider
{
    /// <summary>
    /// The scheme's XML format (files and database): an airway with its vertices and equipment.
    /// </summary>
    public class SchemaDtoTests
    {
        [Fact]
        public void AirwayIsWrittenAndReadBack()
        {
            var modeId = Guid.NewGuid();
            var rib = new RibDto { Id = Guid.NewGuid(), Thickness = 2.5, IsReversed = true, FromNodeId = Guid.NewGuid(), ToNodeId = Guid.NewGuid(), StartDate = "01.2024" };
            rib.CustomFields.SetFieldValue("Name", "Квершлаг 1");
            rib.AddInnerNode(new RibInnerNodeDto { Id = Guid.NewGuid(), OrderIndex = 1, X = 10.5, Y = -3 });
            var fan = new RibItemDto { Id = Guid.NewGuid(), ItemCode = 42, SegmentIndex = 1, SegmentOffset = 0.25, Scale = 2, Description = "ВМЭ-6" };
            var modeFields = new FieldCollection();
            modeFields.SetFieldValue("IsOn", "True");
            // VentModeFields maps an object type to a dictionary from mode id to that mode's field
            // collection.
            fan.VentModeFields[VentModeObjectTypes.Fans] = new System.Collections.Generic.Dictionary<Guid, FieldCollection> { { modeId, modeFields } };
            rib.AddRibItem(fan);

            var read = new RibDto();
            Assert.True(read.TryToReadFromString(rib.WriteToString()));

            // EndDate is never set, and it reads back as an empty string.
            Assert.Equal((rib.Id, 2.5, true, rib.FromNodeId, rib.ToNodeId, "01.2024", ""), (read.Id, read.Thickness, read.IsReversed, read.FromNodeId, read.ToNodeId, read.StartDate, read.EndDate));
            Assert.Equal("Квершлаг 1", read.CustomFields["Name"]);
            var node = read.InnerNodes.Single();
            Assert.Equal((1, 10.5, -3.0), (node.OrderIndex, node.X, node.Y));
            var item = read.RibItems.Single();
            Assert.Equal((fan.Id, 42, 1, 0.25, 2.0, "ВМЭ-6"), (item.Id, item.ItemCode, item.SegmentIndex, item.SegmentOffset, item.Scale, item.Description));
            Assert.Equal("True", item.VentModeFields[VentModeObjectTypes.Fans][modeId]["IsOn"]);
        }

        [Fact]
        public void SchemeOptionsOfTextAndOfXmlAreWrittenAndReadBack()
        {
            // As the scheme's save makes them from the settings: a text value, and one a setting wrote as XML.
            var text = new SchemaOptionDto { Name = "Legend.Title", Value = "Шахта \"Северная\" & <участок 2>" };
            // This value is markup and comes back as the same string.
            var markup = new SchemaOptionDto { Name = "DisplaySettings", Value = "<settings mode=\"1\" />" };

            var readText = new SchemaOptionDto();
            Assert.True(readText.TryToReadFromString(text.WriteToString()));
            Assert.Equal(("Legend.Title", text.Value), (readText.Name, readText.Value));
            var readMarkup = new SchemaOptionDto();
            Assert.True(readMarkup.TryToReadFromString(markup.WriteToString()));
            Assert.Equal(markup.Value, readMarkup.Value);

            // Read and saved again, the text stays text.
            var again = new SchemaOptionDto();
            // Writing the read value again must still treat its angle brackets as text and not as
            // markup, so the third read gives the original string.
            Assert.True(again.TryToReadFromString(readText.WriteToString()));
            Assert.Equal(text.Value, again.Value);
        }
    }
}
