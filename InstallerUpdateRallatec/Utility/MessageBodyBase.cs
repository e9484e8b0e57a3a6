using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace InstallerUpdateRallatec.Utility
{
    /// <summary>
    /// Тело сообщения серверу лицензирования: читается из Xml и записывается в Xml.
    /// </summary>
    public abstract class MessageBodyBase : IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        public abstract void ReadXml(XmlReader reader);

        public abstract void WriteXml(XmlWriter writer);
    }
}
