/*
 * Converts one document entry to and from an XML element. Reading takes the internal file name,
 * the file name and the type from the current element's attributes, then passes the child content
 * to the shared custom-field reader. Writing emits the same three attributes under the document
 * tag, followed by the custom fields.
 */
using System;
using System.Globalization;
using System.Xml;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.FileDataProvider
{
    internal class DocumentDto : DataTransferObject
    {
        public const string XmlTag = "document";

        public const string InternalFileNameAttribute = "internalFileName";
        public const string FileNameAttribute = "fileName";
        public const string DocTypeAttribute = "type";

        public string InternalFileName { get; set; }
        public string FileName { get; set; }
        public int DocumentType { get; set; }
        public FieldCollection CustomFields { get; set; }

        public DocumentDto()
        {
            // The field collection is created up front, so ReadXml can fill it and WriteXml can
            // write it on a freshly built instance.
            CustomFields = new FieldCollection();
        }


        public override void ReadXml(XmlReader reader)
        {
            if (reader == null) { throw new ArgumentNullException(nameof(reader)); }

            // The first callback handles the current element's attributes and the second its
            // children. No tag name is passed, so whatever element the reader is on is read as a
            // document.
            XmlHelper.ReadXmlTag(reader
                , () =>
                {
                    InternalFileName = XmlHelper.ReadStringAttribute(reader, InternalFileNameAttribute, true);
                    FileName = XmlHelper.ReadStringAttribute(reader, FileNameAttribute, true);
                    // A missing type attribute leaves the document type at 0.
                    DocumentType = XmlHelper.ReadIntAttribute(reader, DocTypeAttribute, false) ?? 0;
                }
                , () =>
                {
                    ReadCustomFields(reader, CustomFields);
                });
        }

        public override void WriteXml(XmlWriter writer)
        {
            if (writer == null) { throw new ArgumentNullException(nameof(writer)); }

            XmlHelper.WriteXmlTag(writer, XmlTag, () =>
            {
                writer.WriteAttributeString(InternalFileNameAttribute, InternalFileName);
                writer.WriteAttributeString(FileNameAttribute, FileName);
                // The invariant culture keeps the written digits independent of the machine's
                // locale.
                writer.WriteAttributeString(DocTypeAttribute, DocumentType.ToString(CultureInfo.InvariantCulture));
                WriteCustomFields(writer, CustomFields);
            });
        }
    }
}
