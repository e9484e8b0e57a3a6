/*
 * Base for the XML record classes, each of which fills its own properties through ReadXml.
 */
using System.Xml;

namespace BRASAREX.AeroNetDataProvider
{
    internal abstract class DataTransferObject
    {
        public abstract void ReadXml(XmlReader reader);
    }
}
