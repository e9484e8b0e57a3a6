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

		private bool isTextValue;
		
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
							isTextValue = true;
						}
						else if (reader.NodeType == XmlNodeType.Element)
						{
							Value = reader.ReadOuterXml();
							isTextValue = false;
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
						// Text is written escaped: text read as plain content, and a setting's value that
						// is no markup (markup begins with "<"). Markup read by ReadOuterXml or made by a
						// setting is written raw, so it goes back out as elements.
						if (isTextValue || (!string.IsNullOrEmpty(Value) && !Value.StartsWith("<")))
						{
							writer.WriteString(Value);
						}
						else
						{
							writer.WriteRaw(Value);
						}
					});
		}

		#endregion // Methods
	}
}
