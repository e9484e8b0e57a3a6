/*
 * Holds one layer record from the file: a Guid id, a colour, a name and a number. DataProvider
 * turns it into a scene layer, with the number negated as its order index. ReadXml expects the
 * reader on a "Layers" element and reads its children in any order.
 */
using System;
using System.Windows.Media;
using System.Xml;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AeroNetDataProvider
{
    internal class LayerDto : DataTransferObject
    {
        public const string XmlNode = "Layers";
        public const string IdXmlNode = "id";
        public const string ColorXmlNode = "ribColor";
        public const string NameXmlNode = "name";
        public const string IndexXmlNode = "number";

        public Guid Id { get; set; }
        public Color Color { get; set; }
        public string Name { get; set; }
        public int Index { get; set; }

        public override void ReadXml(XmlReader reader)
        {
            if (reader == null) { throw new ArgumentNullException("reader"); }

            XmlHelper.ReadXmlTag(reader, null,
                () =>
                {
                    while (reader.IsStartElement())
                    {
                        switch (reader.LocalName)
                        {
                            case IdXmlNode:
                                // Guid.Parse throws FormatException when the text is not a valid
                                // Guid, so a malformed id aborts the read.
                                XmlHelper.ReadXmlTag(reader, null, () => Id = Guid.Parse(reader.ReadContentAsString()));
                                break;
                            case ColorXmlNode:
                                // The colour is stored as decimal integer text, parsed with
                                // int.Parse and passed to ColorExtensions.FromArgb; non-numeric
                                // text throws.
                                XmlHelper.ReadXmlTag(reader, null, () => Color = ColorExtensions.FromArgb(int.Parse(reader.ReadContentAsString())));
                                break;
                            case IndexXmlNode:
                                XmlHelper.ReadXmlTag(reader, null, () => Index = reader.ReadContentAsInt());
                                break;
                            case NameXmlNode:
                                XmlHelper.ReadXmlTag(reader, null, () => Name = reader.ReadContentAsString());
                                break;
                            // Unknown children are passed with no body action, so the loop can
                            // move past them.
                            default:
                                XmlHelper.ReadXmlTag(reader, null, null);
                                break;
                        }
                    }
                }
            );
        }
    }
}
