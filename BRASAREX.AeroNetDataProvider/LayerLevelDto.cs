/*
 * Holds one level record from the file: its own Guid id, the Guid of the layer it belongs to, and
 * its number within that layer. DataProvider resolves LayerId against the loaded layers and uses
 * Id as the key that ribs and nodes refer to.
 */
using System;
using System.Xml;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AeroNetDataProvider
{
    internal class LayerLevelDto : DataTransferObject
    {
        public const string XmlNode = "Levels";
        public const string IdXmlNode = "id";
        public const string LayerIdXmlNode = "layerId";
        public const string IndexXmlNode = "number";

        public Guid Id { get; set; }
        public Guid LayerId { get; set; }
        public int Index { get; set; }

        public override void ReadXml(XmlReader reader)
        {
            if (reader == null) { throw new ArgumentNullException("reader"); }

            // Children may appear in any order. A missing id or layer id stays Guid.Empty, and
            // invalid Guid text makes Guid.Parse throw.
            XmlHelper.ReadXmlTag(reader, null,
                () =>
                {
                    while (reader.IsStartElement())
                    {
                        switch (reader.LocalName)
                        {
                            case IdXmlNode:
                                XmlHelper.ReadXmlTag(reader, null, () => Id = Guid.Parse(reader.ReadContentAsString()));
                                break;
                            case LayerIdXmlNode:
                                XmlHelper.ReadXmlTag(reader, null, () => LayerId = Guid.Parse(reader.ReadContentAsString()));
                                break;
                            case IndexXmlNode:
                                XmlHelper.ReadXmlTag(reader, null, () => Index = reader.ReadContentAsInt());
                                break;
                            // Other children are passed on without an action, so the loop does not
                            // stall on them.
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
