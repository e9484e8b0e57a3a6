/*
 * Maps one inner rib node to a ribNode element: an id, an order index and X/Y coordinates as
 * attributes, then custom fields as child content through the inherited ReadCustomFields and
 * WriteCustomFields. ReadXml and WriteXml use the same attribute names, so WriteXml's output is
 * what ReadXml expects.
 */
using System;
using System.Globalization;
using System.Xml;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.FileDataProvider
{
	// Dto-класс для сериализации данных внутреннего узла струи.
	internal class RibInnerNodeDto : DataTransferObject
	{
		#region Constants

		public const string XmlTag = "ribNode";
		public const string IdAttribute = "id";
		public const string OrderIndexAttribute = "index";
		public const string XAttribute = "x";
		public const string YAttribute = "y";

		#endregion // Constants

		#region Constructors

		public RibInnerNodeDto()
		{
			CustomFields = new FieldCollection();
		}

		#endregion // Constructors

		#region Properties

		public Guid Id { get; set; }
		public int OrderIndex { get; set; }
		public double X { get; set; }
		public double Y { get; set; }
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
					Id = XmlHelper.ReadGuidAttribute(reader, RibInnerNodeDto.IdAttribute, true) ?? Guid.Empty;
					// When the helper returns null the index becomes 0, the same value a node
					// really at position 0 has, so the two cases can't be told apart after
					// reading.
					OrderIndex = XmlHelper.ReadIntAttribute(reader, RibInnerNodeDto.OrderIndexAttribute, true) ?? 0;
					X = XmlHelper.ReadDoubleAttribute(reader, RibInnerNodeDto.XAttribute, true) ?? 0.0;
					Y = XmlHelper.ReadDoubleAttribute(reader, RibInnerNodeDto.YAttribute, true) ?? 0.0;
				},
				() => ReadCustomFields(reader, CustomFields));
		}

		public override void WriteXml(XmlWriter writer)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			XmlHelper.WriteXmlTag(writer, RibInnerNodeDto.XmlTag,
				() =>
					{
						writer.WriteAttributeString(RibInnerNodeDto.IdAttribute, Id.ToString());
						// The index and the coordinates use the invariant culture so the text is
						// the same on any locale, and the id uses Guid's default hyphenated
						// 32-digit form.
						writer.WriteAttributeString(RibInnerNodeDto.OrderIndexAttribute, OrderIndex.ToString(CultureInfo.InvariantCulture));
						writer.WriteAttributeString(RibInnerNodeDto.XAttribute, X.ToString(CultureInfo.InvariantCulture));
						writer.WriteAttributeString(RibInnerNodeDto.YAttribute, Y.ToString(CultureInfo.InvariantCulture));
						WriteCustomFields(writer, CustomFields);
					});
		}

		#endregion // Methods
	}
}
