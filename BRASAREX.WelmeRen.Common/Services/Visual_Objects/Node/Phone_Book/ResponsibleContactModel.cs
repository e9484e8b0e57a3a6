/*
 * Wraps a ResponsibleContact record so it can be shown in a model by its organization and read
 * from or written to XML as a ResponsibleContact element with id, organization and phone
 * attributes. Every property passes straight through to the single wrapped instance that Data
 * exposes, so edits made through the model and through Data land on the same object. ReadXml fills
 * that instance from the element's attributes, and WriteXml emits all three attributes again.
 */
using BRASAREX.WelmeRen.Common.Services.Visual_Objects.Node.Precaution_Sensors;

using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace BRASAREX.WelmeRen.Common.Services.Visual_Objects.Node.Phone_Book
{
    /// <summary>
    /// Объект отображения контакта телефонной книги
    /// </summary>
    public class ResponsibleContactModel : IXmlSerializable, IPositionPrecautionsBase
    {
        /// <summary>
        /// Имя тэга, которым помечается значение контакта
        /// </summary>
        public const string XmlTag = "ResponsibleContact";

        /// <summary>
        /// Имя атрибута, содержащего идентификатор
        /// </summary>
        private const string IdAttribute = "id";

        /// <summary>
        /// Имя атрибута, содержащего наименование организации
        /// </summary>
        private const string OrganizationAttribute = "organization";

        /// <summary>
        /// Имя атрибута, содержащего телефонный номер
        /// </summary>
        private const string PhoneAttribute = "phone";

        /// <summary>
        /// Readonly, so it is created with the model and never replaced; callers holding Data keep
        /// seeing later edits made through the properties.
        /// </summary>
        private readonly ResponsibleContact _data = new ResponsibleContact();

        /// <summary>
        /// Идентификатор
        /// </summary>
        public Guid Id
        {
            get => _data.Id;
            set => _data.Id = value;
        }

        /// <summary>
        /// Наименование организации
        /// </summary>
        public string Organization
        {
            get => _data.Organization;
            set => _data.Organization = value;
        }

        /// <summary>
        /// Номер телефона
        /// </summary>
        public string Phone
        {
            get => _data.Phone;
            set => _data.Phone = value;
        }

        /// <summary>
        /// Визуальное отображение объекта в модели
        /// </summary>
        public string VisualName => Organization;

        public ResponsibleContact Data => _data;

        /// <summary>
        /// Returning null is the usual IXmlSerializable answer; the element's shape is fixed only
        /// by ReadXml and WriteXml.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException(nameof(reader));
            }

            // The content delegate is null, so only the attribute delegate runs for this element
            // and child elements are not read into the contact.
            XmlHelper.ReadXmlTag(reader, () =>
            {
                // When the helper yields null, the id becomes Guid.Empty rather than keeping its
                // earlier value.
                Id = XmlHelper.ReadGuidAttribute(reader, IdAttribute) ?? Guid.Empty;

                // Organization and phone are assigned only when the attribute is present and
                // non-empty, so an absent or empty attribute leaves the current value in place
                // instead of clearing it.
                if (!string.IsNullOrEmpty(reader.GetAttribute(OrganizationAttribute)))
                    Organization = XmlHelper.ReadStringAttribute(reader, OrganizationAttribute) ?? string.Empty;

                if (!string.IsNullOrEmpty(reader.GetAttribute(PhoneAttribute)))
                    Phone = XmlHelper.ReadStringAttribute(reader, PhoneAttribute) ?? string.Empty;

            }, null);
        }

        public void WriteXml(XmlWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException(nameof(writer));
            }

            XmlHelper.WriteXmlTag(writer, XmlTag, () =>
            {
                // The Guid is written in its default hyphenated form, which the Guid attribute
                // reader on the way back in handles.
                writer.WriteAttributeString(IdAttribute, Id.ToString());
                writer.WriteAttributeString(OrganizationAttribute, Organization);
                writer.WriteAttributeString(PhoneAttribute, Phone);

            });
        }
    }
}
