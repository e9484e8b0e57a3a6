/*
 * Wraps a ResponsiblePerson so it can be shown by position and read from or written to XML as a
 * ResponsiblePersons element. Properties pass through to the one wrapped record that Data exposes.
 * ReadXml takes the id, position, role and group from attributes, folding the stored role into
 * Executor or Responsible through GetPersonRole. ReadPhoneContacts then rebuilds the contact list
 * from the responsibleContact children of personContacts. Contacts are written and read by id
 * alone, so their organization and phone are not carried through XML.
 */
using BRASAREX.WelmeRen.Common.Services.Visual_Objects.Node.Phone_Book;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace BRASAREX.WelmeRen.Common.Services.Visual_Objects.Node.Responsible_Persons
{
    /// <summary>
    /// Объект отображения ответственных лиц в схеме опасности
    /// </summary>
    public class ResponsiblePersonModel : IXmlSerializable, IPositionPrecautionsBase
    {
        /// <summary>
        /// Имя тэга, которым помечается ответственное лицо
        /// </summary>
        public const string XmlTag = "ResponsiblePersons";

        /// <summary>
        /// Имя тэга списка с контактами, которым помечаются шаблоны значений контактов
        /// </summary>
        public const string PersonContactsTag = "personContacts";

        /// <summary>
        /// Имя тэга контакта, которым помечаются шаблоны значений контактов
        /// </summary>
        public const string ResponsibleContactTag = "responsibleContact";

        /// <summary>
        /// Имя атрибута, содержащего идентификатор шаблона значений
        /// </summary>
        private const string ResponsibleContactIdAttribute = "id";

        /// <summary>
        /// Имя атрибута, содержащего идентификатор элемента <see cref="ResponsiblePerson"/>
        /// </summary>
        private const string IdPerson = "id";

        /// <summary>
        /// Имя атрибута, содержащего значение должности ответственного лица
        /// </summary>
        private const string PersonPositionAttribute = "position";

        /// <summary>
        /// Имя атрибута, содержащего значение роли ответственного лица
        /// </summary>
        private const string PersonRoleAttribute = "role";

        /// <summary>
        /// Имя атрибута, содержащего значение группы ответственного лица
        /// </summary>
        private const string PersonGroupAttribute = "group";

        /// <summary>
        /// Readonly, so Data and the properties always refer to this same record for the model's
        /// lifetime.
        /// </summary>
        private readonly ResponsiblePerson _data = new ResponsiblePerson();

        /// <summary>
        /// Идентификатор
        /// </summary>
        public Guid Id
        {
            get => _data.Id;
            set => _data.Id = value;
        }

        /// <summary>
        /// Должность ответственного лица
        /// </summary>
        public string PersonPosition
        {
            get => _data.PersonPosition;
            set => _data.PersonPosition = value;
        }

        /// <summary>
        /// Шаблоны значений контактов
        /// </summary>
        public List<ResponsibleContact> PersonContacts
        {
            get => _data.PersonContacts;
            set => _data.PersonContacts = value;
        }

        /// <summary>
        /// Written to XML as its integer value and read back with Enum.Parse, which accepts numeric
        /// strings as well as names.
        /// </summary>
        public ResponsiblePersonRoles PersonRole
        {
            get => _data.PersonRole;
            set => _data.PersonRole = value;
        }

        public ResponsiblePersonGroups PersonGroup
        {
            get => _data.PersonGroup;
            set => _data.PersonGroup = value;
        }

        /// <summary>
        /// Визуальное отображение объекта в модели
        /// </summary>
        public string VisualName => PersonPosition;

        public ResponsiblePerson Data => _data;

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

            XmlHelper.ReadXmlTag(reader, () =>
            {
                // A null result from the helper becomes Guid.Empty instead of keeping the previous
                // id.
                Id = XmlHelper.ReadGuidAttribute(reader, IdPerson) ?? Guid.Empty;

                // Position is set only when the attribute is non-empty, so an absent one leaves
                // the current position untouched.
                if (!string.IsNullOrEmpty(reader.GetAttribute(PersonPositionAttribute)))
                    PersonPosition = XmlHelper.ReadStringAttribute(reader, PersonPositionAttribute) ?? string.Empty;

                // A missing or empty role attribute starts as Operator, which GetPersonRole then
                // folds into Executor.
                PersonRole = GetPersonRole(XmlHelper.ReadStringAttribute(reader, PersonRoleAttribute, false));
                var group = XmlHelper.ReadStringAttribute(reader, PersonGroupAttribute, false);
                // Group goes out as the enum name and is parsed back by name; a missing group
                // means Common, and a name that is not a member makes Enum.Parse throw
                // ArgumentException.
                PersonGroup = !string.IsNullOrEmpty(@group) ? (ResponsiblePersonGroups)Enum.Parse(typeof(ResponsiblePersonGroups), @group) : ResponsiblePersonGroups.Common;

            }, () =>
            {
                // Contacts are read only after the attributes, inside the element's content.
                ReadPhoneContacts(reader);
            });
        }

        /// <summary>
        /// Reduces any parsed role to one of two results: a value with an executor-type flag
        /// becomes Executor, and one with a responsible-type flag becomes Responsible, the second
        /// test winning when both apply.
        /// </summary>
        private static ResponsiblePersonRoles GetPersonRole(string personRole)
        {
            var role = !string.IsNullOrEmpty(personRole)
                ? (ResponsiblePersonRoles)Enum.Parse(typeof(ResponsiblePersonRoles), personRole)
                : ResponsiblePersonRoles.Operator;
            // Keeps the parsed value because role may be overwritten by the first test, and the
            // second test must look at what was actually read.
            var storedRole = role;

            if (role.HasFlag(ResponsiblePersonRoles.Contact) || role.HasFlag(ResponsiblePersonRoles.Executor) ||
                role.HasFlag(ResponsiblePersonRoles.Operator) || role.HasFlag(ResponsiblePersonRoles.MineRescuer))
            {
                role = ResponsiblePersonRoles.Executor;
            }

            // For a value holding both Operator and Responsible, the first test sets Executor,
            // then this test on storedRole turns the result into Responsible.
            if (storedRole.HasFlag(ResponsiblePersonRoles.AccidentResponseDirector) ||
                storedRole.HasFlag(ResponsiblePersonRoles.MineRescueOperationsDirector) ||
                storedRole.HasFlag(ResponsiblePersonRoles.Responsible))
            {
                role = ResponsiblePersonRoles.Responsible;
            }

            // A value matching none of the listed flags is returned exactly as parsed.
            return role;
        }

        private void ReadPhoneContacts(XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException(nameof(reader));
            }

            // The list is replaced before reading, so contacts held before ReadXml never mix with
            // the ones read.
            _data.PersonContacts = new List<ResponsibleContact>();

            // If the reader is not on personContacts, the list stays empty and the method only
            // moves to content before returning.
            if (reader.LocalName != PersonContactsTag)
            {
                reader.MoveToContent();
                return;
            }
            XmlHelper.ReadXmlTag(reader, null, () =>
            {
                while (reader.IsStartElement())
                {
                    // Children without attributes are skipped whole, so they add no contact with
                    // an empty id.
                    if (!reader.HasAttributes)
                    {
                        reader.Skip();
                        continue;
                    }

                    var contact = new ResponsibleContact();
                    // Only the id is read; the contact's other fields stay as a new
                    // ResponsibleContact sets them.
                    XmlHelper.ReadXmlTag(reader, () =>
                    {
                        contact.Id = XmlHelper.ReadGuidAttribute(reader, ResponsibleContactIdAttribute) ?? Guid.Empty;
                    });
                    _data.PersonContacts.Add(contact);
                    // Steps past whitespace so the loop test sees the next sibling or the closing
                    // tag.
                    reader.MoveToContent();
                }
            });
        }

        public void WriteXml(XmlWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException(nameof(writer));
            }

            XmlHelper.WriteXmlTag(writer, XmlTag, () =>
            {
                writer.WriteAttributeString(IdPerson, Id.ToString());
                writer.WriteAttributeString(PersonPositionAttribute, PersonPosition);
                // The role is cast to int before writing, so flag combinations survive as one
                // number.
                writer.WriteAttributeString(PersonRoleAttribute, ((int)PersonRole).ToString());
                writer.WriteAttributeString(PersonGroupAttribute, PersonGroup.ToString());
                // personContacts is written even when the list is empty, and each child carries
                // only the contact's id.
                XmlHelper.WriteXmlTag(writer, PersonContactsTag, () =>
                {
                    foreach (var personContact in _data.PersonContacts)
                    {
                        XmlHelper.WriteXmlTag(writer, ResponsibleContactTag, () =>
                        {
                            writer.WriteAttributeString(ResponsibleContactIdAttribute, personContact.Id.ToString());
                        });
                    }
                });
            });
        }
    }
}
