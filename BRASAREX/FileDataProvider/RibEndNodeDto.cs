/*
 * Maps one rib end node to and from a single ribEndNode element: an id, X and Y coordinates, a
 * name and a number as attributes, with custom fields as the child content. ReadXml gives
 * XmlHelper.ReadXmlTag two callbacks, one that sets the properties from the attributes and one
 * that passes the children to the inherited ReadCustomFields. WriteXml writes the same attributes
 * and then the custom fields inside one XmlHelper.WriteXmlTag call, so the two methods handle the
 * same attribute set.
 */
using System;
using System.Globalization;
using System.Xml;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.FileDataProvider
{
	// Dto-класс для сериализации данных узла примыкания струи.
	internal class RibEndNodeDto : DataTransferObject
	{
		#region Constants

		public const string XmlTag = "ribEndNode";
		public const string IdAttribute = "id";
		public const string XAttribute = "x";
		public const string YAttribute = "y";
		public const string NameAttribute = "name";
		public const string NumberAttribute = "number";

		#endregion // Constants

		#region Constructors

		public RibEndNodeDto()
		{
			// Creates an empty collection up front, so a new node already has one for
			// ReadCustomFields to fill and for WriteCustomFields to write.
			CustomFields = new FieldCollection();
		}

		#endregion // Constructors

		#region Properties

		public Guid Id { get; set; }
		public double X { get; set; }
		public double Y { get; set; }
		public string Name { get; set; }
		public string Number { get; set; }
		public FieldCollection CustomFields { get; set; }

		#endregion // Properties

		#region Methods

		public override void ReadXml(XmlReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			XmlHelper.ReadXmlTag(reader, () =>
				{
					// Each helper returns a nullable value, and the ?? fallbacks turn a null into
					// Guid.Empty, 0.0 or an empty string, so Name and Number are never null after
					// a read.
					Id = XmlHelper.ReadGuidAttribute(reader, RibEndNodeDto.IdAttribute, true) ?? Guid.Empty;
					X = XmlHelper.ReadDoubleAttribute(reader, RibEndNodeDto.XAttribute, true) ?? 0.0;
					Y = XmlHelper.ReadDoubleAttribute(reader, RibEndNodeDto.YAttribute, true) ?? 0.0;
					Name = XmlHelper.ReadStringAttribute(reader, RibEndNodeDto.NameAttribute, false) ?? string.Empty;
					Number = XmlHelper.ReadStringAttribute(reader, RibEndNodeDto.NumberAttribute, false) ?? string.Empty;
				},
				() => ReadCustomFields(reader, CustomFields));
		}

		public override void WriteXml(XmlWriter writer)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			XmlHelper.WriteXmlTag(writer, RibEndNodeDto.XmlTag,
				() =>
					{
						writer.WriteAttributeString(RibEndNodeDto.IdAttribute, Id.ToString());
						// Coordinates are formatted with the invariant culture, so the decimal
						// separator is a dot on any machine locale (12.5, never 12,5).
						writer.WriteAttributeString(RibEndNodeDto.XAttribute, X.ToString(CultureInfo.InvariantCulture));
						writer.WriteAttributeString(RibEndNodeDto.YAttribute, Y.ToString(CultureInfo.InvariantCulture));
						writer.WriteAttributeString(RibEndNodeDto.NameAttribute, Name);
						writer.WriteAttributeString(RibEndNodeDto.NumberAttribute, Number);
						WriteCustomFields(writer, CustomFields);
					});
		}

		#endregion // Methods
	}
}
