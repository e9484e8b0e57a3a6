/*
 * Converts a PrecautionsData object to and from an XML element named precautionsData. The element
 * holds its own attributes, then four child sections in a fixed order: precaution persons, sensors
 * with their values, the responsible person, and the contact. WriteXml and ReadXml each call
 * private helpers in that same order, and the readers depend on it because each helper continues
 * from wherever the previous one left the reader. Persons and the responsible person share
 * ReadExecutor and WriteExecutor, so both carry a nested personContacts list. When reading,
 * GetPersonRole narrows parsed roles to DeputyHead or Agg.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.FileDataProvider
{
    using Sensors = BRASAREX.WelmeRen.Common.Sensors;

    /// <summary>
    /// Holds no instance state. ReadXml and WriteXml fill or read the PrecautionsData passed in, so
    /// one instance can serve any number of objects.
    /// </summary>
    internal class PrecautionsDataDto
    {
        #region [ Public constants ]

        /// <summary>
        /// WriteXml writes this as the root element name, but ReadXml does not compare the element
        /// name against it.
        /// </summary>
        public const string XmlTag = "precautionsData";
        public const string PrecautionsDataIdAttribute = "id";
        public const string PrecautionNumberAttribute = "precautionNumber";
        public const string PrecautionCommentAttribute = "precautionComment";
        public const string PrecautionAcceptAttribute = "precautionAccept";

        public const string PrecautionPersonTag = "precautionPerson";
        public const string ExecutorTag = "executor";
        public const string ResponsiblePersonTag = "responsiblePerson";
        /// <summary>
        /// The same name is used for the top-level contact and for each entry inside
        /// personContacts, so ReadPrecautionContact recognises the top-level one only by where the
        /// reader stands.
        /// </summary>
        public const string ContactTag = "responsibleContact";
        /// <summary>
        /// Legacy element name. ReadPrecautionContact skips it whole, so such files load without a
        /// contact.
        /// </summary>
        public const string OldContactTag = "contact";
        public const string ExecutorIdAttribute = "id";
        public const string PersonPositionAttribute = "personPosition";
        public const string PersonRoleAttribute = "personRole";
        private const string PersonGroupAttribute = "personGroup";

        public const string ContactIdAttribute = "id";
        public const string ContactOrganizationAttribute = "organization";
        public const string ContactPhoneAttribute = "phone";
        public const string PersonContactsTag = "personContacts";

        public const string PrecautionSensorTag = "precautionSensor";
        public const string SensorTag = "sensor";
        public const string SensorIdAttribute = "id";
        public const string SensorDisplayNameAttribute = "displayName";
        public const string SensorOperatorAttribute = "sensorOperator";
        public const string SensorTagAttribute = "sensorTag";
        public const string SensorHandValueAttribute = "sensorHandValue";

        public const string SensorValuesTag = "sensorValues";
        public const string SensorValueTag = "sensorValue";
        public const string SensorValueIdAttribute = "id";
        public const string SensorValueTagNameAttribute = "tagName";
        public const string SensorValueSensorValueAttribute = "sensorValue";
        public const string SensorValueDescriptionAttribute = "description";

        #endregion

        #region vvv PrecautionsData reader

        /// <summary>
        /// Expects the reader on the precaution persons element and does not check its name. Each
        /// child with attributes becomes one executor: ReadExecutor reads it, then it is given its
        /// contacts list.
        /// </summary>
        private static void ReadPrecautionPersons(XmlReader reader, PrecautionsData data)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");
            // The list is replaced rather than appended to, so reading twice into the same object
            // does not duplicate executors.
            data.Executors = new List<ResponsiblePerson>();
            XmlHelper.ReadXmlTag(reader, null, () =>
            {
                // IsStartElement calls MoveToContent and returns false on the parent's end tag,
                // which ends the loop.
                while (reader.IsStartElement())
                {
                    // WriteExecutor emits an empty element for a null person, so children without
                    // attributes are skipped here instead of becoming default entries.
                    if (!reader.HasAttributes)
                    {
                        reader.Skip();
                        continue;
                    }
                    ResponsiblePerson person = null;
                    // The first callback builds the person from attributes and must run before the
                    // second, which assigns into that same object.
                    XmlHelper.ReadXmlTag(reader, () => person = ReadExecutor(reader),
                        () => person.PersonContacts = ReadPhoneContacts(reader));
                    data.Executors.Add(person);
                    reader.MoveToContent();
                }
            });
        }

        /// <summary>
        /// Returns an empty list, not null, when the reader is not on a personContacts element, so
        /// callers can assign the result directly.
        /// </summary>
        private static List<ResponsibleContact> ReadPhoneContacts(XmlReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");
            var personContacts = new List<ResponsibleContact>();
            if (reader.LocalName != PersonContactsTag)
            {
                reader.MoveToContent();
                return personContacts;
            }
            XmlHelper.ReadXmlTag(reader, null, () =>
            {
                while (reader.IsStartElement())
                {
                    if (!reader.HasAttributes)
                    {
                        reader.Skip();
                        continue;
                    }
                    var contact = new ResponsibleContact();
                    XmlHelper.ReadXmlTag(reader, () =>
                    {
                        // A missing id becomes Guid.Empty through GetValueOrDefault.
                        contact.Id = XmlHelper.ReadGuidAttribute(reader, ContactIdAttribute, true).GetValueOrDefault();
                        // Organization and phone are assigned only when present and non-empty;
                        // otherwise they keep the ResponsibleContact defaults. By contrast, the
                        // top-level contact in ReadPrecautionContact uses empty strings.
                        if (!string.IsNullOrEmpty(reader.GetAttribute(ContactOrganizationAttribute)))
                            contact.Organization = XmlHelper.ReadStringAttribute(reader, ContactOrganizationAttribute, true);
                        if (!string.IsNullOrEmpty(reader.GetAttribute(ContactPhoneAttribute)))
                            contact.Phone = XmlHelper.ReadStringAttribute(reader, ContactPhoneAttribute, true);
                    });
                    personContacts.Add(contact);
                    reader.MoveToContent();
                }
            });
            return personContacts;
        }

        /// <summary>
        /// Fills the sensor's value list from a sensorValues element nested in a sensor. It runs as
        /// the content callback of ReadPrecautionSensors, after the sensor's attributes are set.
        /// </summary>
        private static void ReadPrecautionSensorValues(XmlReader reader, Sensors sensor)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");
            sensor.SensorValues = new List<SensorValues>();
            XmlHelper.ReadXmlTag(reader, null, () =>
            {
                while (reader.IsStartElement())
                {
                    if (!reader.HasAttributes)
                    {
                        reader.Skip();
                        continue;
                    }
                    var sensorValue = new SensorValues();
                    XmlHelper.ReadXmlTag(reader, () =>
                    {
                        sensorValue.Id = XmlHelper.ReadGuidAttribute(reader, SensorValueIdAttribute, true).GetValueOrDefault();
                        // Absent text attributes become empty strings, so when written back they
                        // appear as attributes with empty values rather than being omitted.
                        sensorValue.TagName = XmlHelper.ReadStringAttribute(reader, SensorValueTagNameAttribute, false) ??
                                              string.Empty;
                        sensorValue.SensorValue = XmlHelper.ReadStringAttribute(reader, SensorValueSensorValueAttribute, false) ??
                                                  string.Empty;
                        sensorValue.Description =
                            XmlHelper.ReadStringAttribute(reader, SensorValueDescriptionAttribute, false) ?? string.Empty;
                    });
                    sensor.SensorValues.Add(sensorValue);
                    reader.MoveToContent();
                }
            });
        }

        /// <summary>
        /// Uses the same loop shape as ReadPrecautionPersons: children without attributes are
        /// skipped, and every other child is read into a new Sensors together with its nested
        /// values.
        /// </summary>
        private static void ReadPrecautionSensors(XmlReader reader, PrecautionsData data)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");
            data.Sensors = new List<Sensors>();
            XmlHelper.ReadXmlTag(reader, null, () =>
            {
                while (reader.IsStartElement())
                {
                    if (!reader.HasAttributes)
                    {
                        reader.Skip();
                        continue;
                    }
                    var sensor = new Sensors();
                    XmlHelper.ReadXmlTag(reader, () =>
                    {
                        sensor.Id = XmlHelper.ReadGuidAttribute(reader, SensorIdAttribute, true).GetValueOrDefault();
                        sensor.DisplayName = XmlHelper.ReadStringAttribute(reader, SensorDisplayNameAttribute, false) ??
                                             string.Empty;
                        // A missing operator reads as 0, and a missing hand value reads as false.
                        sensor.SensorsOperator = XmlHelper.ReadIntAttribute(reader, SensorOperatorAttribute, false).GetValueOrDefault();
                        sensor.SensorTag = XmlHelper.ReadStringAttribute(reader, SensorTagAttribute, false) ?? string.Empty;
                        sensor.SensorHandValue = XmlHelper.ReadBoolAttribute(reader, SensorHandValueAttribute, false).GetValueOrDefault();
                    }, () => ReadPrecautionSensorValues(reader, sensor));
                    data.Sensors.Add(sensor);
                    reader.MoveToContent();
                }
            });
        }

        /// <summary>
        /// Does nothing unless the reader is on the responsiblePerson element. An absent section
        /// therefore leaves ResponsiblePerson unchanged and the reader in place for
        /// ReadPrecautionContact.
        /// </summary>
        private static void ReadPrecautionResponsiblePerson(XmlReader reader, PrecautionsData data)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");
            if (reader.LocalName != ResponsiblePersonTag)
                return;
            XmlHelper.ReadXmlTag(reader, () =>
            {
                // The empty element written for a null ResponsiblePerson has no attributes and is
                // skipped here.
                if (!reader.HasAttributes)
                {
                    reader.Skip();
                    return;
                }
                data.ResponsiblePerson = ReadExecutor(reader);
            }, () => data.ResponsiblePerson.PersonContacts = ReadPhoneContacts(reader));
        }

        private static void ReadPrecautionContact(XmlReader reader, PrecautionsData data)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");
            // The contact section is optional; any element name other than the two contact tags
            // leaves the reader where it is.
            if (reader.LocalName == OldContactTag)
            {
                reader.Skip();
                return;
            }
            if (reader.LocalName != ContactTag)
                return;
            XmlHelper.ReadXmlTag(reader, () =>
            {
                if (!reader.HasAttributes)
                {
                    // An empty responsibleContact, as WriteContact produces for a null contact,
                    // leaves data.Contact untouched.
                    reader.MoveToContent();
                    return;
                }
                data.Contact = new ResponsibleContact
                {
                    Id = XmlHelper.ReadGuidAttribute(reader, ContactIdAttribute, true).GetValueOrDefault(),
                    Organization = XmlHelper.ReadStringAttribute(reader, ContactOrganizationAttribute, false) ?? string.Empty,
                    Phone = XmlHelper.ReadStringAttribute(reader, ContactPhoneAttribute, false)?? string.Empty
                };
            });
        }
       
        /// <summary>
        /// Reads id, position, role and group from the current element. Contacts are not read here;
        /// the caller's content callback reads them afterwards.
        /// </summary>
        private static ResponsiblePerson ReadExecutor(XmlReader reader)
        {
            // The role string goes through GetPersonRole, so any stored role is narrowed on load.
            var result = new ResponsiblePerson
            {
                Id = XmlHelper.ReadGuidAttribute(reader, ExecutorIdAttribute).GetValueOrDefault(),
                PersonPosition = XmlHelper.ReadStringAttribute(reader, PersonPositionAttribute) ?? string.Empty,
                PersonRole = GetPersonRole(XmlHelper.ReadStringAttribute(reader, PersonRoleAttribute))
            };
            var personGroup = XmlHelper.ReadStringAttribute(reader, PersonGroupAttribute);
            // WriteExecutor writes the group as the enum name, so Enum.Parse reads it back. An
            // empty or missing value falls back to Project, and an unrecognised name throws
            // ArgumentException.
            result.PersonGroup = !string.IsNullOrEmpty(personGroup) ? (ResponsiblePersonGroups)Enum.Parse(typeof(
                ResponsiblePersonGroups), personGroup) : ResponsiblePersonGroups.Project;
            return result;
        }
        
        #endregion

        #region vvv PrecautionsData writer

        /// <summary>
        /// Writes every executor under one precautionPerson element, with null executors written as
        /// empty executor elements. Executors must not be null, since the foreach would throw.
        /// </summary>
        private static void WritePrecautionPersons(XmlWriter writer, PrecautionsData data)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");
            XmlHelper.WriteXmlTag(writer, PrecautionPersonTag, () =>
            {
                foreach (var person in data.Executors)
                    WriteExecutor(writer, person, ExecutorTag);
            });
        }

        /// <summary>
        /// Writes all four attributes even when they are empty, so every sensorValue element
        /// carries them.
        /// </summary>
        private static void WritePrecautionSensorValues(XmlWriter writer, Sensors sensor)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");
            XmlHelper.WriteXmlTag(writer, SensorValuesTag, () =>
            {
                foreach (var sensorValue in sensor.SensorValues)
                    XmlHelper.WriteXmlTag(writer, SensorValueTag, () =>
                    {
                        // Guid.ToString() gives the hyphenated 36-character form.
                        writer.WriteAttributeString(SensorValueIdAttribute, sensorValue.Id.ToString());
                        writer.WriteAttributeString(SensorValueTagNameAttribute, sensorValue.TagName);
                        writer.WriteAttributeString(SensorValueSensorValueAttribute, sensorValue.SensorValue);
                        writer.WriteAttributeString(SensorValueDescriptionAttribute, sensorValue.Description);
                    });
            });
        }

        /// <summary>
        /// Each sensor element carries its attributes followed by a nested sensorValues element,
        /// the order ReadPrecautionSensors expects.
        /// </summary>
        private static void WritePrecautionSensors(XmlWriter writer, PrecautionsData data)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");
            XmlHelper.WriteXmlTag(writer, PrecautionSensorTag, () =>
            {
                foreach (var sensor in data.Sensors)
                    XmlHelper.WriteXmlTag(writer, SensorTag, () =>
                    {
                        writer.WriteAttributeString(SensorIdAttribute, sensor.Id.ToString());
                        writer.WriteAttributeString(SensorDisplayNameAttribute, sensor.DisplayName);
                        writer.WriteAttributeString(SensorOperatorAttribute, sensor.SensorsOperator.ToString());
                        writer.WriteAttributeString(SensorTagAttribute, sensor.SensorTag);
                        // bool.ToString() writes "True" or "False".
                        writer.WriteAttributeString(SensorHandValueAttribute, sensor.SensorHandValue.ToString());
                        WritePrecautionSensorValues(writer, sensor);
                    });
            });
        }

        /// <summary>
        /// Delegates to WriteExecutor under the responsiblePerson tag, which writes an empty
        /// element when ResponsiblePerson is null.
        /// </summary>
        private static void WriteResponsiblePerson(XmlWriter writer, PrecautionsData data)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");
            WriteExecutor(writer, data.ResponsiblePerson, ResponsiblePersonTag);
        }

        private static void WriteContact(XmlWriter writer, PrecautionsData data)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");
            var contact = data.Contact;
            // The element is always written, with no attributes when Contact is null, so the
            // section is always present in the output.
            XmlHelper.WriteXmlTag(writer, ContactTag, () =>
            {
                if (contact == null)
                    return;
                writer.WriteAttributeString(ContactIdAttribute, contact.Id.ToString());
                writer.WriteAttributeString(ContactOrganizationAttribute, contact.Organization);
                writer.WriteAttributeString(ContactPhoneAttribute, contact.Phone);
            });
        }

        /// <summary>
        /// Shared writer for executors and the responsible person; the tag parameter picks the
        /// element name. The role is written as its integer value and the group as its name, which
        /// is what GetRole and the Enum.Parse in ReadExecutor accept.
        /// </summary>
        private static void WriteExecutor(XmlWriter writer, ResponsiblePerson person, string tag)
        {
            XmlHelper.WriteXmlTag(writer, tag, () =>
            {
                if (person == null)
                    return;
                writer.WriteAttributeString(ExecutorIdAttribute, person.Id.ToString());
                writer.WriteAttributeString(PersonPositionAttribute, person.PersonPosition);
                // Enum.Parse accepts a numeric string, so a role stored as, say, "4" reads back as
                // the member with that value.
                writer.WriteAttributeString(PersonRoleAttribute, ((int)person.PersonRole).ToString());
                writer.WriteAttributeString(PersonGroupAttribute, person.PersonGroup.ToString());
                XmlHelper.WriteXmlTag(writer, PersonContactsTag, () =>
                {
                    // For a non-null person, PersonContacts must not be null, or the foreach
                    // throws.
                    foreach (var personContact in person.PersonContacts)
                        XmlHelper.WriteXmlTag(writer, ContactTag, () =>
                        {
                            writer.WriteAttributeString(ContactIdAttribute, personContact.Id.ToString());
                            writer.WriteAttributeString(ContactOrganizationAttribute, personContact.Organization);
                            writer.WriteAttributeString(ContactPhoneAttribute, personContact.Phone);
                        });
                });
            });
        }

        #endregion

        #region vvv Read

        /// <summary>
        /// Reads the root's attributes first, then the four sections in the order WriteXml emits
        /// them. Each section reader assumes the previous one left the reader on the next sibling.
        /// </summary>
        public void ReadXml(XmlReader reader, PrecautionsData data)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");
            XmlHelper.ReadXmlTag(reader,
                () =>
                {
                    // If the attribute readers return null, the id, number and comment become
                    // Guid.Empty, 0 and an empty string, and the accept flag becomes false.
                    data.Id = XmlHelper.ReadGuidAttribute(reader, PrecautionsDataIdAttribute, true).GetValueOrDefault();
                    data.PrecautionNumber = XmlHelper.ReadIntAttribute(reader, PrecautionNumberAttribute, true).GetValueOrDefault();
                    data.PrecautionComment = XmlHelper.ReadStringAttribute(reader, PrecautionCommentAttribute, true) ??
                                             string.Empty;
                    data.PrecautionAccept = XmlHelper.ReadBoolAttribute(reader, PrecautionAcceptAttribute, false).GetValueOrDefault();
                }, () =>
                {
                    ReadPrecautionPersons(reader, data);
                    ReadPrecautionSensors(reader, data);
                    ReadPrecautionResponsiblePerson(reader, data);
                    ReadPrecautionContact(reader, data);
                });
        }
        #endregion

        #region vvv Write

        /// <summary>
        /// Emits the root with its four attributes, then the sections in the fixed order ReadXml
        /// consumes.
        /// </summary>
        public void WriteXml(XmlWriter writer, PrecautionsData data)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");
            XmlHelper.WriteXmlTag(writer, XmlTag, () =>
            {
                writer.WriteAttributeString(PrecautionsDataIdAttribute, data.Id.ToString());
                writer.WriteAttributeString(PrecautionNumberAttribute, data.PrecautionNumber.ToString());
                writer.WriteAttributeString(PrecautionCommentAttribute, data.PrecautionComment);
                writer.WriteAttributeString(PrecautionAcceptAttribute, data.PrecautionAccept.ToString());

                WritePrecautionPersons(writer, data);
                WritePrecautionSensors(writer, data);
                WriteResponsiblePerson(writer, data);
                WriteContact(writer, data);
            });
        }
        #endregion

        /// <summary>
        /// Получение типа ответственного лица из строки, пришедшей из ХМл-файла. Только тот тип, который соответствует условиям.
        /// </summary>
        private static ResponsiblePersonRoles GetPersonRole(string personRole)
        {
            // A null or empty role string is parsed as DeputyHead instead of None before the two
            // checks below.
            var role = GetRole(personRole, ResponsiblePersonRoles.DeputyHead);
            var storedRole = role;

            // Any of these flags collapses the role to DeputyHead alone. The second check runs
            // after that on the stored value, so a combined value holding both groups ends as Agg.
            if (role.HasFlag(ResponsiblePersonRoles.DeputyVentilation) ||
                role.HasFlag(ResponsiblePersonRoles.DeputyHead) ||
                role.HasFlag(ResponsiblePersonRoles.Foreman) ||
                role.HasFlag(ResponsiblePersonRoles.SeniorEngineer))
            {
                role = ResponsiblePersonRoles.DeputyHead;
            }
            if (storedRole.HasFlag(ResponsiblePersonRoles.Electrician) ||
                storedRole.HasFlag(ResponsiblePersonRoles.DeputyElectrician) ||
                storedRole.HasFlag(ResponsiblePersonRoles.Agg))
            {
                role = ResponsiblePersonRoles.Agg;
            }
            // For example, "Foreman" returns DeputyHead and "DeputyElectrician" returns Agg; a
            // role matching no listed flag comes back as parsed.
            return role;
        }

        /// <summary>
        /// Получение типа ответственного лица (перевод из строки в эл-т перечисления)
        /// </summary>
        private static ResponsiblePersonRoles GetRole(string role,
            ResponsiblePersonRoles defaultRole = ResponsiblePersonRoles.None)
        {
            // Enum.Parse takes a member name, comma-separated names for combined flags, or a
            // numeric string. It is case-sensitive with this overload and throws ArgumentException
            // for anything else.
            return string.IsNullOrEmpty(role)
                ? defaultRole
                : (ResponsiblePersonRoles)Enum.Parse(typeof(ResponsiblePersonRoles), role);
        }
    }
}
