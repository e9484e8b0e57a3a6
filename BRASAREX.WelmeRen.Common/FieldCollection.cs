/*
 * Keeps a map of field names to string values that may be null, and converts it to and from XML: a
 * fields element holding one field element per entry, with a name attribute and an optional value
 * attribute. ToString writes the map through WriteXml into a memory stream. Parse and the string
 * constructor send text back through ReadXml, which clears the map and then refills it. Copy
 * chains the two, so every copy is a round trip through XML. ReadXml stores values through
 * SetFieldValue, so loading raises OnPropertyChanged once for each field with a non-null value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace BRASAREX.WelmeRen.Common
{
    public class FieldCollection : IXmlSerializable
    {
        /// <summary>
        /// These names are shared by WriteXml and ReadXml, so changing one changes the text format
        /// that Parse accepts.
        /// </summary>
        public const string FieldCollectionTag = "fields";
        public const string FieldTag = "field";
        public const string FieldNameAttribute = "name";
        public const string FieldValueAttribute = "value";

        /// <summary>
        /// A null value means the field is registered but unset; WriteXml leaves the value
        /// attribute off such entries.
        /// </summary>
        readonly Dictionary<string, string> _fields = new Dictionary<string, string>();

        public FieldCollection()
        {
        }

        /// <summary>
        /// Null throws, but an empty string is accepted and gives an empty collection through
        /// Parse.
        /// </summary>
        public FieldCollection(string stringValue)
        {
            if (stringValue == null) throw new ArgumentNullException(nameof(stringValue));
            Parse(stringValue);
        }

        public void Clear()
        {
            _fields.Clear();
        }

        public void RegisterField(string fieldName)
        {
            if (fieldName == null) throw new ArgumentNullException(nameof(fieldName));
            // Registering a name that is already present does nothing, so any value it holds is
            // kept.
            if (!_fields.ContainsKey(fieldName)) _fields.Add(fieldName, null);
        }

        public void UnregisterField(string fieldName)
        {
            if (fieldName == null) throw new ArgumentNullException(nameof(fieldName));
            if (_fields.ContainsKey(fieldName)) _fields.Remove(fieldName);
        }

        public bool HasField(string fieldName)
        {
            if (fieldName == null) throw new ArgumentNullException(nameof(fieldName));
            return _fields.ContainsKey(fieldName);
        }

        public string FieldValue(string fieldName)
        {
            if (fieldName == null) throw new ArgumentNullException(nameof(fieldName));
            // Gives null both for an unknown name and for a registered field with no value;
            // HasField tells the two apart.
            if (!_fields.ContainsKey(fieldName)) return null;
            return _fields[fieldName];
        }

        public string this[string fieldName]
        {
            get => FieldValue(fieldName);
            set => SetFieldValue(fieldName, value);
        }

        public void SetFieldValue(string fieldName, string fieldValue)
        {
            if (fieldName == null) throw new ArgumentNullException(nameof(fieldName));

            // Registration stores null, so setting null on a new name adds the field without
            // raising the event.
            if (!HasField(fieldName))
                RegisterField(fieldName);

            // String inequality compares by content, so assigning an equal string changes nothing
            // and raises nothing.
            if (_fields[fieldName] != fieldValue)
            {
                _fields[fieldName] = fieldValue;

                // Raised after the value is stored, with this collection as sender and no detail
                // of which field changed.
                OnPropertyChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler OnPropertyChanged;

        public int FieldCount => _fields.Count;

        /// <summary>
        /// Example: field a with value 1 and field b unset give a fields element containing a field
        /// with name a and value 1, then a field with name b and no value attribute. Fields are
        /// written in dictionary enumeration order.
        /// </summary>
        public override string ToString()
        {
            var stream = new MemoryStream();
            var writer = new XmlTextWriter(stream, System.Text.Encoding.Unicode);
            ((IXmlSerializable) this).WriteXml(writer);
            writer.Flush();
            // Rewinding is needed here, because after writing the position is at the end and
            // ReadToEnd would return nothing.
            stream.Position = 0;
            return new StreamReader(stream).ReadToEnd();
        }

        public void Parse(string textValue)
        {
            // Null or empty text clears the collection instead of throwing.
            if (string.IsNullOrEmpty(textValue))
            {
                _fields.Clear();
                return;
            }
            // With XmlResolver set to null, the reader does not fetch external resources named in
            // the text.
            var reader = new XmlTextReader(new StringReader(textValue)) { XmlResolver = null };
            ((IXmlSerializable) this).ReadXml(reader);
        }

        public FieldCollection Copy()
        {
            // Because ReadStringAttribute treats an empty attribute as missing, a field holding an
            // empty string comes back as null in the copy.
            return new FieldCollection(ToString());
        }

        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        static string ReadStringAttribute(XmlReader reader, string attributeName, bool isRequired = true)
        {
            if (reader == null) throw new ArgumentNullException(nameof(reader));
            if (attributeName == null) throw new ArgumentNullException(nameof(attributeName));
            if (string.IsNullOrEmpty(attributeName)) throw new ArgumentException("Имя атрибута не может быть пустым.");

            // GetAttribute gives null for a missing attribute, so missing and empty are handled
            // the same way.
            var attrValue = reader.GetAttribute(attributeName);
            if (string.IsNullOrEmpty(attrValue))
            {
                // A missing required attribute throws an ArgumentException whose message names the
                // current node and the attribute.
                if (isRequired)
                    throw new ArgumentException(
                        $"Не найден обязательный атрибут (node = {reader.Name}, attribute = {attributeName})");
                return null;
            }
            return attrValue;
        }

        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            if (reader == null) throw new ArgumentNullException(nameof(reader));

            // Clearing first makes reading a replace, not a merge; if the root element is not
            // fields, the collection is left empty.
            _fields.Clear();

            // Skips any leading declaration, whitespace or comments so that the check below sees
            // the first element.
            reader.MoveToContent();
            if (reader.LocalName != FieldCollectionTag) return;

            // Read before ReadStartElement, because after that call the reader has moved past the
            // start tag and can no longer report on it.
            var fieldsIsEmptyElement = reader.IsEmptyElement;
            reader.ReadStartElement(); // fields element
            if (!fieldsIsEmptyElement)
            {
                // The loop runs while the current node is a field element, then expects the
                // closing fields tag.
                while (reader.LocalName == FieldTag)
                {
                    var fieldIsEmptyElement = reader.IsEmptyElement;

                    // The name is required and missing names throw; a missing value becomes null.
                    var name = ReadStringAttribute(reader, FieldNameAttribute);
                    var value = ReadStringAttribute(reader, FieldValueAttribute, false);

                    // Duplicate names overwrite each other, so the last one in the text wins.
                    SetFieldValue(name, value);

                    reader.ReadStartElement(); // field element
                    if (!fieldIsEmptyElement)
                        reader.ReadEndElement(); // field element
                }
                reader.ReadEndElement(); // fields element
            }
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            if (writer == null) throw new ArgumentNullException(nameof(writer));
            writer.WriteStartElement(FieldCollectionTag);
            foreach (var kvp in _fields)
            {
                writer.WriteStartElement(FieldTag);
                writer.WriteAttributeString(FieldNameAttribute, kvp.Key);
                if (kvp.Value != null) writer.WriteAttributeString(FieldValueAttribute, kvp.Value);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
    }
}
