using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>Вспомогательный класс для Xml</summary>
    public static class XmlHelper
    {
        /// <summary>Считывает произвольное содержимое из Xml</summary>
        /// <param name="reader">Предоставляет методы доступа, позволяющие читать содержимое Xml</param>
        /// <param name="attributes">Функция, значения атрибутов узла</param>
        /// <param name="content">Функция, чтения текста узла</param>
        public static void ReadXmlTag(this XmlReader reader, Action attributes = null, Action content = null)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            // IsEmptyElement must be read before ReadStartElement, because after it the reader no
            // longer sits on the start tag.
            reader.MoveToContent();
            bool isEmpty = reader.IsEmptyElement;
            // Attribute callbacks run while the reader is still on the element, the only point
            // where GetAttribute sees this node's attributes.
            if (attributes != null)
            {
                attributes();
            }
            reader.ReadStartElement();
            reader.MoveToContent();

            if (!isEmpty)
            {
                if (content != null)
                {
                    content();
                }
                // Skips leftover text the content callback did not consume, so the reader reaches
                // the end tag or a following element.
                if (reader.NodeType != XmlNodeType.EndElement && reader.NodeType != XmlNodeType.Element)
                {
                    reader.ReadContentAsString();
                }
            }

            // An empty element has no end tag, so ReadEndElement would throw; it is also skipped
            // when the reader stops on a child element.
            if (!isEmpty && reader.NodeType != XmlNodeType.Element)
            {
                reader.ReadEndElement();
            }
            // Leaves the reader on the next content node for the caller's following read.
            reader.MoveToContent();
        }

        /// <summary>Записывает Xml-содержимое на указанный поток записи</summary>
        /// <param name="writer">Предоставляет методы доступа, позволяющие записывать содержимое Xml</param>
        /// <param name="tagName">Локальное имя элемента записываемого элемента</param>
        /// <param name="action">Дополнительные действия, выполняемые после открытия тега</param>
        public static void WriteXmlTag(this XmlWriter writer, string tagName, Action action)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
            if (tagName == null)
            {
                throw new ArgumentNullException("tagName");
            }

            // The callback runs between start and end, so it can write attributes and child
            // elements inside this tag.
            writer.WriteStartElement(tagName);
            if (action != null)
            {
                action();
            }
            writer.WriteEndElement();
        }

        /// <summary>Считывает строковый атрибут из Xml</summary>
        /// <param name="reader">Предоставляет методы доступа, позволяющие читать содержимое Xml</param>
        /// <param name="attributeName">Имя атрибута</param>
        /// <param name="isRequired">Флаг необходимости атрибута</param>
        /// <returns>Значение атрибута (возвращает NULL, если значение атрибута является пустой строкой)</returns>
        public static string ReadStringAttribute(this XmlReader reader, string attributeName, bool isRequired = true)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }
            if (attributeName == null)
            {
                throw new ArgumentNullException("attributeName");
            }
            if (string.IsNullOrEmpty(attributeName))
            {
                throw new ArgumentException(IoC.LanguageIsEnglish ? "The attribute name is not specified." : "Не указано название атрибута.");
            }

            // A missing attribute and an empty one are treated alike: both count as absent.
            string value = reader.GetAttribute(attributeName);
            if (string.IsNullOrEmpty(value))
            {
                if (isRequired)
                {
                    // The message names the current node and attribute so a bad file can be traced
                    // to the element.
                    throw new ArgumentException(string.Format(IoC.LanguageIsEnglish
                        ? "The required attribute's value has not been specified (node = {0}, attribute = {1})"
                        : "Не найден обязательный атрибут (узел = {0}, атрибут = {1})",
                        reader.Name, attributeName));
                }
                return null;
            }
            return value;
        }

        /// <summary>Считывает атрибут типа guid из Xml</summary>
        /// <param name="reader">Предоставляет методы доступа, позволяющие читать содержимое Xml</param>
        /// <param name="attributeName">Имя атрибута</param>
        /// <param name="isRequired">Флаг необходимости атрибута</param>
        /// <returns>Значение атрибута (возвращает NULL, если значение атрибута является пустой строкой)</returns>
        public static Guid? ReadGuidAttribute(this XmlReader reader, string attributeName, bool isRequired = true)
        {
            string str = reader.ReadStringAttribute(attributeName, isRequired);
            if (str == null)
            {
                return null;
            }
            Guid value;
            try
            {
                // Guid parsing throws FormatException, rewrapped as ArgumentException like the
                // other readers.
                value = new Guid(str);
            }
            catch (FormatException)
            {
                throw new ArgumentException(string.Format(IoC.LanguageIsEnglish
                    ? "The guid attribute's value has the wrong format (node = {0}, attribute = {1}, value = {2})"
                    : "Невозможно прочитать GUID (узел = {0}, атрибут = {1}, значение = {2})",
                    reader.Name, attributeName, str));
            }
            return value;
        }

        /// <summary>Считывает целочисленный атрибут из Xml</summary>
        /// <param name="reader">Предоставляет методы доступа, позволяющие читать содержимое Xml</param>
        /// <param name="attributeName">Имя атрибута</param>
        /// <param name="isRequired">Флаг необходимости атрибута</param>
        /// <returns>Значение атрибута (возвращает NULL, если значение атрибута является пустой строкой)</returns>
        public static int? ReadIntAttribute(this XmlReader reader, string attributeName, bool isRequired = true)
        {
            string str = reader.ReadStringAttribute(attributeName, isRequired);
            if (str == null)
            {
                return null;
            }
            int value;
            // Uses the current culture; "12.5" or an overflow beyond int range fails here.
            if (!int.TryParse(str, out value))
            {
                throw new ArgumentException(string.Format(IoC.LanguageIsEnglish
                    ? "The integer attribute's value has the wrong format (node = {0}, attribute = {1}, value = {2})"
                    : "Невозможно прочитать целое значение (узел = {0}, атрибут = {1}, значение = {2})",
                    reader.Name, attributeName, str));
            }
            return value;
        }

        /// <summary>Считывает логический атрибут из Xml</summary>
        /// <param name="reader">Предоставляет методы доступа, позволяющие читать содержимое Xml</param>
        /// <param name="attributeName">Имя атрибута</param>
        /// <param name="isRequired">Флаг необходимости атрибута</param>
        /// <returns>Значение атрибута (возвращает NULL, если значение атрибута является пустой строкой)</returns>
        public static bool? ReadBoolAttribute(this XmlReader reader, string attributeName, bool isRequired = true)
        {
            string str = reader.ReadStringAttribute(attributeName, isRequired);
            if (str == null)
            {
                return null;
            }
            bool value;
            // bool.TryParse accepts "true"/"false" in any case but not "1" or "0".
            if (!bool.TryParse(str, out value))
            {
                throw new ArgumentException(string.Format(IoC.LanguageIsEnglish
                    ? "The boolean attribute's value has the wrong format (node = {0}, attribute = {1}, value = {2})"
                    : "Невозможно прочитать логическое значение (узел = {0}, атрибут = {1}, значение = {2})",
                    reader.Name, attributeName, str));
            }
            return value;
        }

        /// <summary>Считывает атрибут "дата-время" из Xml</summary>
        /// <param name="reader">Предоставляет методы доступа, позволяющие читать содержимое Xml</param>
        /// <param name="attributeName">Имя атрибута</param>
        /// <param name="isRequired">Флаг необходимости атрибута</param>
        /// <returns>Значение атрибута (возвращает NULL, если значение атрибута является пустой строкой)</returns>
        public static DateTime? ReadDateTimeAttribute(this XmlReader reader, string attributeName, bool isRequired = true)
        {
            string str = reader.ReadStringAttribute(attributeName, isRequired);
            if (str == null)
            {
                return null;
            }
            DateTime value;
            try
            {
                // Invariant culture keeps dates independent of the user's regional settings.
                value = DateTime.Parse(str, CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                throw new ArgumentException(string.Format(IoC.LanguageIsEnglish
                    ? "The datetime attribute's value has the wrong format (node = {0}, attribute = {1}, value = {2})"
                    : "Невозможно прочитать дату (узел = {0}, атрибут = {1}, значение = {2})",
                    reader.Name, attributeName, str));
            }
            return value;
        }

        /// <summary>Считывает вещественный атрибут из Xml</summary>
        /// <param name="reader">Предоставляет методы доступа, позволяющие читать содержимое Xml</param>
        /// <param name="attributeName">Имя атрибута</param>
        /// <param name="isRequired">Флаг необходимости атрибута</param>
        /// <returns>Значение атрибута (возвращает NULL, если значение атрибута является пустой строкой)</returns>
        public static double? ReadDoubleAttribute(this XmlReader reader, string attributeName, bool isRequired = true)
        {
            string str = reader.ReadStringAttribute(attributeName, isRequired);
            if (str == null)
            {
                return null;
            }

            double value;
            try
            {
                // Invariant culture means "." is always the decimal point, e.g. "1.5" reads as 1.5
                // on any system.
                value = double.Parse(str, CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                throw new ArgumentException(string.Format(IoC.LanguageIsEnglish
                    ? "The double attribute's value has the wrong format (node = {0}, attribute = {1}, value = {2})"
                    : "Невозможно прочитать вещественное значение (узел = {0}, атрибут = {1}, значение = {2})",
                    reader.Name, attributeName, str));
            }
            return value;
        }

        /// <summary>
        /// Читает данные из строки в сериализуемый из Xml-объект.
        /// </summary>
        /// <param name="xmlObject">Сериализуемый из Xml-объект</param>
        /// <param name="xmlString">Запись с данными в формате Xml</param>
        /// <returns>Признак успешного чтения</returns>
        /// <exception cref="ArgumentNullException">Сериализуемый из Xml-объект</exception>
        /// <exception cref="ArgumentNullException">Запись с данными в формате Xml</exception>
        public static bool TryToReadFromString(this IXmlSerializable xmlObject, string xmlString)
        {
            if (xmlObject == null)
            {
                throw new ArgumentNullException("xmlObject");
            }
            if (xmlString == null)
            {
                throw new ArgumentNullException("xmlString");
            }

            try
            {
                using (var stream = new MemoryStream())
                {
                    // The string is UTF-8 encoded so XmlReader can detect the encoding from the
                    // byte stream.
                    byte[] bytes = Encoding.UTF8.GetBytes(xmlString);
                    stream.Write(bytes, 0, bytes.Length);
                    stream.Position = 0;
                    var reader = XmlReader.Create(stream);
                    xmlObject.ReadXml(reader);
                    return true;
                }
            }
            catch (ArgumentException)
            {
                return false;
            }
            catch (FormatException)
            {
                return false;
            }
            catch (XmlException)
            {
                return false;
            }
            catch (NotSupportedException)
            {
                return false;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }

        /// <summary>
        /// Записывает данные сериализуемого из Xml-объекта в строку.
        /// </summary>
        /// <param name="xmlObject">Сериализуемый из Xml-объект</param>
        /// <exception cref="ArgumentNullException">Сериализуемый из Xml-объект</exception>
        public static string WriteToString(this IXmlSerializable xmlObject)
        {
            if (xmlObject == null)
            {
                throw new ArgumentNullException("xmlObject");
            }

            using (var writer = new StringWriter())
            {
                // No XML declaration, so the result can be embedded in another document as a
                // fragment.
                var settings = new XmlWriterSettings { OmitXmlDeclaration = true };
                using (var xmlWriter = XmlWriter.Create(writer, settings))
                {
                    xmlObject.WriteXml(xmlWriter);
                }
                // Read after the XmlWriter is disposed so its buffered output has been flushed
                // into the StringWriter.
                return writer.ToString();
            }
        }
    }
}
