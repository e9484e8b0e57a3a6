/*
 * Keeps an ordered, duplicate-free list of document entries and writes it as one wrapping element,
 * with each child handled by DocumentDto. Reading clears the list first and then consumes children
 * as long as each has the document tag. After a read, the list holds only what that element
 * contained.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.FileDataProvider
{
    internal class DocumentListDto : DataTransferObject
    {
        public const string XmlTag = "documents";

        readonly List<DocumentDto> _documents = new List<DocumentDto>();

        public IEnumerable<DocumentDto> Documents => _documents;

        public void AddDocument(DocumentDto document)
        {
            if (document == null) { throw new ArgumentNullException(nameof(document)); }

            // Adding an entry that is already in the list does nothing, so each entry appears
            // once.
            if (!_documents.Contains(document))
            {
                _documents.Add(document);
            }
        }

        public void RemoveDocument(DocumentDto document)
        {
            if (document == null) { throw new ArgumentNullException(nameof(document)); }

            if (_documents.Contains(document))
            {
                _documents.Remove(document);
            }
        }

        public override void ReadXml(XmlReader reader)
        {
            if (reader == null) { throw new ArgumentNullException(nameof(reader)); }

            // The list is cleared first so that reading twice into the same instance does not
            // append to earlier results.
            _documents.Clear();
            XmlHelper.ReadXmlTag(reader, null, () =>
            {
                // Each DocumentDto.ReadXml must move the reader past its own element, or this loop
                // never ends. The first sibling with another name, or the closing tag, stops it.
                while (reader.LocalName == DocumentDto.XmlTag)
                {
                    var document = new DocumentDto();
                    document.ReadXml(reader);
                    AddDocument(document);
                }
            });
        }

        public override void WriteXml(XmlWriter writer)
        {
            if (writer == null) { throw new ArgumentNullException(nameof(writer)); }

            XmlHelper.WriteXmlTag(writer, XmlTag, () =>
            {
                foreach (var doc in _documents)
                {
                    doc.WriteXml(writer);
                }
            });
        }
    }
}
