using System;
using System.IO;
using System.IO.Compression;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Base of the services whose data is saved with the schema as one XML data document
    /// (DocumentName), or to a file of its own.
    /// </summary>
    public abstract class DataDocumentService : IXmlSerializable
    {
        public abstract string DocumentName { get; }

        /// <summary>
        /// The document is gzip-compressed unless a service turns this off.
        /// </summary>
        protected virtual bool UseCompression => true;

        public abstract void ClearAll();

        /// <summary>
        /// Reads the service's document from the provider. Unless merging, the data held so far is
        /// dropped first, also when the provider holds no such document.
        /// </summary>
        public void Load(IDataProvider dataProvider, bool mergeOption)
        {
            if (dataProvider == null)
                throw new ArgumentNullException(nameof(dataProvider));

            if (!mergeOption)
                ClearAll();
            dataProvider.ReadDocument(DocumentName, Read);
        }

        /// <summary>
        /// Stores the data as the provider's document DocumentName, replacing the former one.
        /// </summary>
        public void Save(IDataProvider dataProvider)
        {
            if (dataProvider == null)
                throw new ArgumentNullException(nameof(dataProvider));

            var fileName = Path.GetTempFileName();
            try
            {
                SaveToFile(fileName);
                dataProvider.ImportDocument(fileName, Document.DocumentTypes.Service, DocumentName);
            }
            finally
            {
                File.Delete(fileName);
            }
        }

        public void LoadFromFile(string fileName)
        {
            using (var stream = File.OpenRead(fileName))
                Read(stream);
        }

        public void SaveToFile(string fileName)
        {
            using (var stream = File.Create(fileName))
            using (var output = UseCompression ? new GZipStream(stream, CompressionMode.Compress) : (Stream)stream)
            using (var writer = XmlWriter.Create(output, new XmlWriterSettings { Indent = true }))
            {
                WriteXml(writer);
            }
        }

        private void Read(Stream stream)
        {
            using (var input = UseCompression ? new GZipStream(stream, CompressionMode.Decompress, true) : stream)
            using (var reader = XmlReader.Create(input, new XmlReaderSettings { IgnoreWhitespace = true }))
            {
                reader.MoveToContent();
                ReadXml(reader);
            }
        }

        public abstract void ReadXml(XmlReader reader);

        public abstract void WriteXml(XmlWriter writer);

        public XmlSchema GetSchema()
        {
            return null;
        }
    }
}
