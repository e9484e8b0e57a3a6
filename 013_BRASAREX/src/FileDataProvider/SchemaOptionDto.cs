using System;
using System.Xml;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.FileDataProvider
{
	// Dto-класс для сериализации параметры схемы.
	internal class SchemaOptionDto : DataTransferObject
	{
		#region Constants

		public const string XmlTag = "option";
		public const string NameAttribute = "name";
		
		#endregion // Constants

		#region Properties

		public string Name { get; set; }
		public string Value { get; set; }
		
		#endregion // Properties

		#region Methods

		public override void ReadXml(XmlReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			// A missing name attribute becomes an empty string.
			XmlHelper.ReadXmlTag(reader, () => Name = XmlHelper.ReadStringAttribute(reader, SchemaOptionDto.NameAttribute, true) ?? string.Empty,
				() =>
					{
						// Value holds either plain text or the outer XML of the first child
						// element; with other content it stays as before.
						if (reader.NodeType == XmlNodeType.Text)
						{
							Value = reader.ReadContentAsString();
						}
						else if (reader.NodeType == XmlNodeType.Element)
						{
							Value = reader.ReadOuterXml();
						}
					});
		}

		public override void WriteXml(XmlWriter writer)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			XmlHelper.WriteXmlTag(writer, SchemaOptionDto.XmlTag,
				() =>
					{
						writer.WriteAttributeString(SchemaOptionDto.NameAttribute, Name);
						// Value is written raw without escaping, so markup read by ReadOuterXml
						// goes back out as elements.
						writer.WriteRaw(Value);
					});
		}

		#endregion // Methods
	}
}
