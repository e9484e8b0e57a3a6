/*
 * Base class for the JSON dictionary services. It holds the source JSON text, the dictionary key
 * and the XmlModel that subclasses fill, and it turns any object into a compact XML string.
 */
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;
using BRASAREX;

namespace BRASAREX.WelmeRen.Common
{
    public class DictionaryServiceBase: IJsonDictionaryService
    {
        protected string _jsonString;
        public string DictionaryKey { get; set; }
        public DictionaryResponseBodyDto XmlModel { get; set; } = new DictionaryResponseBodyDto();

        public DictionaryServiceBase()
        {
        }

        /// <summary> Конвертация объекта в строку xml </summary>
        public string SerializeToXmlString<T>(T value)
        {
            // The empty namespace list stops the serializer from adding xmlns:xsi and xmlns:xsd
            // attributes to the root.
            var ns = new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty });
            // The serializer is built from the runtime type, so a subclass instance serializes
            // with its own members; a null value throws here.
            var serializer = new XmlSerializer(value.GetType());
            var settings = new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true };

            using (var textWriter = new StringWriter())
            {
                using (var xmlWriter = XmlWriter.Create(textWriter, settings))
                {
                    serializer.Serialize(xmlWriter, value, ns);
                    //удаления переноса строки, табуляторов (по сути для красоты)
                    var removeNewLinesAndTabs = Regex.Replace(Regex.Replace(textWriter.ToString(), 
                        @"[\r\n\t]", ""), @"\s+", 
                        " ");
                    //удаления пробелов между теги
                    return removeNewLinesAndTabs.Replace("> <", "><");
                }
            }
        }
    }
}
