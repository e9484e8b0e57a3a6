/*
 * Maps one rib item to a ribItem element: an item code, placement attributes (segment index,
 * offset, scale), an optional description, reversal flag and date range, then two kinds of child
 * content in a fixed order, custom fields and then an optional ventModesData block. The vent-mode
 * block is held as a two-level dictionary keyed first by VentModeObjectTypes and then by object
 * id. ReadVentModeData fills it through AddVentModeData, and WriteVentModeData flattens it back
 * into one VentModeDataDto per entry. Reading and writing must keep the
 * custom-fields-then-vent-modes order, because the reader takes the children one after another.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.FileDataProvider
{
	// Dto-класс для сериализации данных элемента струи.
	internal class RibItemDto : DataTransferObject
	{
		#region Constants

		public const string XmlTag = "ribItem";
		private const string VentModesDataTag = "ventModesData";
		public const string IdAttribute = "id";
		public const string ItemCodeAttribute = "itemCode";
		public const string DescriptionAttribute = "description";
		public const string IsReversedAttribute = "isReversed";
		public const string SegmentIndexAttribute = "segmentIndex";
		public const string SegmentOffsetAttribute = "segmentOffset";
		public const string ScaleAttribute = "scale";
		public const string StartDateAttribute = "startDate";
		public const string EndDateAttribute = "endDate";
		
		#endregion // Constants

		#region Constructors

		public RibItemDto()
		{
			CustomFields = new FieldCollection();
			// The outer key is the object type and the inner key the object id, and each pair
			// holds one field collection.
			VentModeFields = new Dictionary<VentModeObjectTypes, IDictionary<Guid, FieldCollection>>();
		}

		#endregion // Constructors

		#region Properties

		public Guid Id { get; set; }
		public int ItemCode { get; set; }
		public string Description { get; set; }
		public bool IsReversed { get; set; }
		public int SegmentIndex { get; set; }
		public double SegmentOffset { get; set; }
		public double Scale { get; set; }
		public string StartDate { get; set; }
		public string EndDate { get; set; }
		public FieldCollection CustomFields { get; set; }
		public IDictionary<VentModeObjectTypes, IDictionary<Guid, FieldCollection>> VentModeFields { get; set; }
		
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
					Id = XmlHelper.ReadGuidAttribute(reader, RibItemDto.IdAttribute, true) ?? Guid.Empty;
					ItemCode = XmlHelper.ReadIntAttribute(reader, RibItemDto.ItemCodeAttribute, true) ?? 0;
					Description = XmlHelper.ReadStringAttribute(reader, RibItemDto.DescriptionAttribute, false) ?? string.Empty;
					IsReversed = XmlHelper.ReadBoolAttribute(reader, RibItemDto.IsReversedAttribute, false) ?? false;
					SegmentIndex = XmlHelper.ReadIntAttribute(reader, RibItemDto.SegmentIndexAttribute, true) ?? 0;
					SegmentOffset = XmlHelper.ReadDoubleAttribute(reader, RibItemDto.SegmentOffsetAttribute, true) ?? 0.0;
					// Scale falls back to 1.0, not 0.0, so an item without the attribute is read
					// as unscaled.
					Scale = XmlHelper.ReadDoubleAttribute(reader, RibItemDto.ScaleAttribute, true) ?? 1.0;
					// A missing startDate takes the value of CommonUtils.GetFirstMonthDate(),
					// while a missing endDate stays empty. WriteXml skips an empty StartDate, so
					// such an item reads back with that date and not with an empty string.
					StartDate = XmlHelper.ReadStringAttribute(reader, RibItemDto.StartDateAttribute, false) ??
					            CommonUtils.GetFirstMonthDate();
					EndDate = XmlHelper.ReadStringAttribute(reader, RibItemDto.EndDateAttribute, false) ?? string.Empty;
				},
				() =>
					{
						ReadCustomFields(reader, CustomFields);
						// Runs after ReadCustomFields because WriteXml puts the ventModesData
						// element after the custom fields.
						ReadVentModeData(reader);
					});
		}

		public override void WriteXml(XmlWriter writer)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			XmlHelper.WriteXmlTag(writer, RibItemDto.XmlTag,
				() =>
					{
						writer.WriteAttributeString(RibItemDto.IdAttribute, Id.ToString());
						writer.WriteAttributeString(RibItemDto.ItemCodeAttribute, ItemCode.ToString(CultureInfo.InvariantCulture));
						// Description, isReversed, startDate and endDate are written only when
						// they hold something (non-empty text or true), and ReadXml restores empty
						// text and false for the ones left out.
						if (!string.IsNullOrEmpty(Description))
						{
							writer.WriteAttributeString(RibItemDto.DescriptionAttribute, Description);
						}
						if (IsReversed)
						{
							// bool.ToString() writes "True" with a capital letter.
							writer.WriteAttributeString(RibItemDto.IsReversedAttribute, IsReversed.ToString());
						}
						writer.WriteAttributeString(RibItemDto.SegmentIndexAttribute, SegmentIndex.ToString(CultureInfo.InvariantCulture));
						writer.WriteAttributeString(RibItemDto.SegmentOffsetAttribute,
							SegmentOffset.ToString(CultureInfo.InvariantCulture));
						writer.WriteAttributeString(RibItemDto.ScaleAttribute, Scale.ToString(CultureInfo.InvariantCulture));
						if (!string.IsNullOrEmpty(StartDate))
						{
							writer.WriteAttributeString(RibItemDto.StartDateAttribute, StartDate);
						}
						if (!string.IsNullOrEmpty(EndDate))
						{
							writer.WriteAttributeString(RibItemDto.EndDateAttribute, EndDate);
						}
						WriteCustomFields(writer, CustomFields);
						WriteVentModeData(writer);
					});
		}

		private void ReadVentModeData(XmlReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			// Cleared first so that reading into a reused instance replaces the earlier vent-mode
			// data and does not merge with it.
			VentModeFields.Clear();

			reader.MoveToContent();
			// MoveToContent skips whitespace and comments. If the next node is not a start
			// element, such as the parent's end tag, the item has no vent-mode block and the
			// dictionary stays empty.
			if (!reader.IsStartElement())
			{
				return;
			}

			if (reader.LocalName == RibItemDto.VentModesDataTag)
			{
				XmlHelper.ReadXmlTag(reader, null, () =>
					{
						// VentModeDataDto.ReadXml has to move the reader past its element, or this
						// loop would keep seeing the same ventModeData tag.
						while (reader.LocalName == VentModeDataDto.XmlTag)
						{
							var dto = new VentModeDataDto();
							dto.ReadXml(reader);
							AddVentModeData(dto);
						}
					});
			}
		}

		private void WriteVentModeData(XmlWriter writer)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			// An empty dictionary writes no ventModesData wrapper at all, and ReadVentModeData
			// then leaves the dictionary empty when reading.
			if (VentModeFields.Count > 0)
			{
				XmlHelper.WriteXmlTag(writer, RibItemDto.VentModesDataTag, () =>
					{
						foreach (var objectType in VentModeFields)
						{
							foreach (var item in objectType.Value)
							{
								// Flattens the two levels: two types holding three ids and one id
								// give four ventModeData elements, each carrying its type and id
								// so AddVentModeData can rebuild the nesting.
								var dto = new VentModeDataDto { Id = item.Key, Type = objectType.Key, Fields = item.Value };
								dto.WriteXml(writer);
							}
						}
					});
			}
		}

		private void AddVentModeData(VentModeDataDto ventModeData)
		{
			if (ventModeData == null)
			{
				throw new ArgumentNullException("ventModeData");
			}

			// Creates the inner dictionary the first time a type appears. The assignment below
			// then stores the element's fields, so a later element with the same type and id
			// replaces the fields of the earlier one.
			if (!VentModeFields.ContainsKey(ventModeData.Type))
			{
				VentModeFields.Add(ventModeData.Type, new Dictionary<Guid, FieldCollection>());
			}

			if (!VentModeFields[ventModeData.Type].ContainsKey(ventModeData.Id))
			{
				VentModeFields[ventModeData.Type].Add(ventModeData.Id, new FieldCollection());
			}
			VentModeFields[ventModeData.Type][ventModeData.Id] = ventModeData.Fields;
		}

		#endregion // Methods
	}
}
