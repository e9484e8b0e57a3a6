/*
 * Maps one vent-mode entry to a ventModeData element: the object id and its VentModeObjectTypes
 * value as attributes, and a field collection as child content. RibItemDto creates one of these
 * per dictionary entry when writing, and when reading it collects them back into its dictionary by
 * type and id.
 */
using System;
using System.Xml;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.FileDataProvider
{
	// Dto-класс для сериализации данных объекта режима проветривания.
	internal class VentModeDataDto : DataTransferObject
	{
		#region Constants

		public const string XmlTag = "ventModeData";
		private const string VentModeIdAttribute = "id";
		private const string VentModeTypeAttribute = "type";

		#endregion // Constants

		#region Properties

		public Guid Id { get; set; }
		public VentModeObjectTypes Type { get; set; }
		public FieldCollection Fields { get; set; }

		#endregion // Properties

		#region Constructors

		public VentModeDataDto()
		{
			// Starts with an empty collection for ReadXml to fill. When writing, RibItemDto
			// replaces it with the collection stored in its own dictionary.
			Fields = new FieldCollection();
		}

		#endregion // Constructors

		#region Methods

		public override void ReadXml(XmlReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			XmlHelper.ReadXmlTag(reader, () =>
				{
					Id = XmlHelper.ReadGuidAttribute(reader, VentModeDataDto.VentModeIdAttribute, true) ?? Guid.Empty;
					var type = XmlHelper.ReadStringAttribute(reader, VentModeDataDto.VentModeTypeAttribute, true);
					// The type is stored by enum name, as Type.ToString() writes it, and read back
					// with case-sensitive Enum.Parse. A non-numeric string that names no member
					// throws ArgumentException, while a missing or empty attribute gives
					// VentModeObjectTypes.Nothing.
					Type = !string.IsNullOrEmpty(type) ? (VentModeObjectTypes)Enum.Parse(typeof(VentModeObjectTypes), type)
						: VentModeObjectTypes.Nothing;
				},
				() => { ReadCustomFields(reader, Fields); });
		}

		public override void WriteXml(XmlWriter writer)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			XmlHelper.WriteXmlTag(writer, VentModeDataDto.XmlTag,
				() =>
					{
						writer.WriteAttributeString(VentModeDataDto.VentModeIdAttribute, Id.ToString());
						writer.WriteAttributeString(VentModeDataDto.VentModeTypeAttribute, Type.ToString());
						WriteCustomFields(writer, Fields);
					});
		}

		#endregion // Methods
	}
}
