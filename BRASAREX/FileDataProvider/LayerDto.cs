/*
 * Represents one layer and converts it to and from a layer element. A layer has an identity, a
 * display color, an order index, visibility, edit and move flags, custom fields and a nested list
 * of levels. Reading parses the attributes with fallbacks for missing values, then the custom
 * fields, then an optional levels wrapper whose children are parsed by LayerLevelDto. Writing
 * keeps the same order and leaves out the wrapper when there are no levels, which the reader
 * accepts because its wrapper check is conditional.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Media;
using System.Xml;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.FileDataProvider
{
    internal class LayerDto : DataTransferObject
    {
        public const string XmlTag = "layer";
        public const string IdAttribute = "id";
        public const string NameAttribute = "name";
        public const string ColorAttribute = "color";
        public const string OrderIndexAttribute = "orderIndex";
        public const string IsVisibleAttribute = "isVisible";
        public const string IsEditableAttribute = "isEditable";
        public const string IsMovableAttribute = "isMovable";
        public const string LayerLevelsTag = "levels";

        /// <summary>
        /// Levels are held privately, so changes go through AddLevel, which rejects null and skips
        /// duplicates.
        /// </summary>
        readonly List<LayerLevelDto> _levels = new List<LayerLevelDto>();

        public LayerDto()
        {
            // A new layer gets a fresh Guid and is visible, editable and black. IsMovable starts
            // as false here, while ReadXml treats a missing isMovable attribute as true.
            Id = Guid.NewGuid();
            IsVisible = true;
            IsEditable = true;
            Color = Colors.Black;
            CustomFields = new FieldCollection();
        }

        public Guid Id { get; set; }

        public string Name { get; set; }

        public Color Color { get; set; }

        public int OrderIndex { get; set; }

        public FieldCollection CustomFields { get; set; }

        public bool IsVisible { get; set; }

        public bool IsEditable { get; set; }

        public bool IsMovable { get; set; }

        public IEnumerable<LayerLevelDto> Levels => _levels;

        public void AddLevel(LayerLevelDto level)
        {
            if (level == null) { throw new ArgumentNullException(nameof(level)); }

            if (!_levels.Contains(level))
            {
                _levels.Add(level);
            }
        }

        public void RemoveLevel(LayerLevelDto level)
        {
            if (level == null) { throw new ArgumentNullException(nameof(level)); }

            if (_levels.Contains(level))
            {
                _levels.Remove(level);
            }
        }


        public override void ReadXml(XmlReader reader)
        {
            if (reader == null) { throw new ArgumentNullException(nameof(reader)); }

            // Levels are cleared first because each read builds new LayerLevelDto objects, and
            // AddLevel's duplicate check would not stop them from piling up across repeated reads.
            _levels.Clear();
            XmlHelper.ReadXmlTag(reader,
                () =>
                {
                    // A missing id gives Guid.Empty, not the Guid the constructor generated.
                    Id = XmlHelper.ReadGuidAttribute(reader, IdAttribute, true) ?? Guid.Empty;
                    Name = XmlHelper.ReadStringAttribute(reader, NameAttribute, true) ?? string.Empty;
                    // The attribute text is parsed by the WPF ColorConverter, which accepts forms
                    // such as "#FF000000" or a color name. When the attribute is missing, the name
                    // "Black" is parsed instead.
                    var color = (Color?)ColorConverter.ConvertFromString(XmlHelper.ReadStringAttribute(reader, ColorAttribute, true) ?? "Black");
                    Color = color ?? Colors.Black;
                    OrderIndex = XmlHelper.ReadIntAttribute(reader, OrderIndexAttribute, true) ?? 0;
                    // A missing visibility, editable or movable flag counts as true.
                    IsVisible = XmlHelper.ReadBoolAttribute(reader, IsVisibleAttribute, false) ?? true;
                    IsEditable = XmlHelper.ReadBoolAttribute(reader, IsEditableAttribute, false) ?? true;
                    IsMovable = XmlHelper.ReadBoolAttribute(reader, IsMovableAttribute, false) ?? true;
                },
                () =>
                {
                    ReadCustomFields(reader, CustomFields);

                    // The levels wrapper is optional. When it is absent, the layer simply ends up
                    // with no levels.
                    if (reader.LocalName == LayerLevelsTag)
                    {
                        XmlHelper.ReadXmlTag(reader, null, () =>
                        {
                            // Reading stops at the first child that is not a layer level, so each
                            // LayerLevelDto.ReadXml must advance the reader past its element.
                            while (reader.LocalName == LayerLevelDto.XmlTag)
                            {
                                var layerLevel = new LayerLevelDto();
                                layerLevel.ReadXml(reader);
                                AddLevel(layerLevel);
                            }
                        });
                    }
                });
        }

        public override void WriteXml(XmlWriter writer)
        {
            if (writer == null) { throw new ArgumentNullException(nameof(writer)); }

            XmlHelper.WriteXmlTag(writer, XmlTag, () =>
            {
                writer.WriteAttributeString(IdAttribute, Id.ToString());
                writer.WriteAttributeString(NameAttribute, Name);
                // Color.ToString gives the #AARRGGBB form, for example "#FF000000" for opaque
                // black, which ColorConverter parses back on read.
                writer.WriteAttributeString(ColorAttribute, Color.ToString());
                writer.WriteAttributeString(OrderIndexAttribute, OrderIndex.ToString(CultureInfo.InvariantCulture));
                // bool.ToString writes "True" or "False".
                writer.WriteAttributeString(IsVisibleAttribute, IsVisible.ToString());
                writer.WriteAttributeString(IsEditableAttribute, IsEditable.ToString());
                writer.WriteAttributeString(IsMovableAttribute, IsMovable.ToString());
                WriteCustomFields(writer, CustomFields);

                // The wrapper is written only when there is at least one level, which matches the
                // reader treating it as optional.
                if (_levels.Count > 0)
                {
                    XmlHelper.WriteXmlTag(writer, LayerLevelsTag, () =>
                    {
                        foreach (var layerLevel in _levels)
                        {
                            layerLevel.WriteXml(writer);
                        }
                    });
                }
            });
        }
    }
}
