/*
 * Base for data objects that serialize themselves to XML through IXmlSerializable: subclasses
 * supply ReadXml and WriteXml, and can call the two static helpers to write a field collection
 * inside a customFields element and to read it back from one.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace BRASAREX.FileDataProvider
{
    internal abstract class DataTransferObject : IXmlSerializable
    {
        public const string CustomFieldsTag = "customFields";

        public XmlSchema GetSchema()
        {
            return null;
        }

        public abstract void ReadXml(XmlReader reader);

        protected static void WriteCustomFields(XmlWriter writer, FieldCollection customFields)
        {
            if (writer == null)
            {
                throw new ArgumentNullException(nameof(writer));
            }

            if (customFields == null)
            {
                throw new ArgumentNullException(CustomFieldsTag);
            }

            // The collection writes its own XML between this start tag and the end tag, under the
            // same name that ReadCustomFields checks for.
            writer.WriteStartElement(CustomFieldsTag);

            ((IXmlSerializable)customFields).WriteXml(writer);

            writer.WriteEndElement();
        }

        protected static void ReadCustomFields(XmlReader reader, FieldCollection customFields)
        {
            if (reader == null)
            {
                throw new ArgumentNullException(nameof(reader));
            }

            if (customFields == null)
            {
                throw new ArgumentNullException(CustomFieldsTag);
            }

            // Clearing first means the collection ends up empty whenever the reader is not on a
            // customFields element.
            customFields.Clear();

            // A different current element is left unread rather than treated as an error.
            if (reader.LocalName != CustomFieldsTag)
            {
                return;
            }

            XmlHelper.ReadXmlTag(reader, null, () =>
            {
                ((IXmlSerializable)customFields).ReadXml(reader);

                return;
            });
        }

        public abstract void WriteXml(XmlWriter writer);
    }
}
