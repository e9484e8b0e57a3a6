/*
 * Maps one name-display setting (a code, a display name and a disabling flag) to a nameSettings
 * element that has attributes only. ReadXml passes no content callback to XmlHelper.ReadXmlTag,
 * and WriteXml writes the three attributes and no children.
 */
using System;
using System.Xml;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.FileDataProvider
{
	// Dto-класс для сериализации настроек схемы.
	internal class SchemaNameSettingsDto : DataTransferObject
	{
		#region Constants

		public const string XmlTag = "nameSettings";
		public const string CodeAttribute = "code";
		public const string NameAttribute = "displayName";
		public const string DisablingAttribute = "disabling";

		#endregion // Constants

		#region Properties

		public int Code { get; set; }
		public string Name { get; set; }
		public bool Disabling { get; set; }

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
					// If the reader is not on a nameSettings element the attributes are not read,
					// and the properties keep their earlier values or the defaults 0, null and
					// false.
					if (reader.LocalName != SchemaNameSettingsDto.XmlTag)
					{
						return;
					}

					Code = XmlHelper.ReadIntAttribute(reader, SchemaNameSettingsDto.CodeAttribute, true) ?? 0;
					Name = XmlHelper.ReadStringAttribute(reader, SchemaNameSettingsDto.NameAttribute, false) ?? string.Empty;
					Disabling = XmlHelper.ReadBoolAttribute(reader, SchemaNameSettingsDto.DisablingAttribute, false) ?? false;
				}, null);
		}

		public override void WriteXml(XmlWriter writer)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			XmlHelper.WriteXmlTag(writer, SchemaNameSettingsDto.XmlTag,
				() =>
					{
						// Disabling is written by bool.ToString() as "True" or "False". Name is
						// empty after a read that found no displayName attribute.
						writer.WriteAttributeString(SchemaNameSettingsDto.CodeAttribute, Code.ToString());
						writer.WriteAttributeString(SchemaNameSettingsDto.NameAttribute, Name);
						writer.WriteAttributeString(SchemaNameSettingsDto.DisablingAttribute, Disabling.ToString());
					});
		}

		#endregion // Methods
	}
}
