/*
 * Keeps the responsible contacts in a dictionary keyed by contact Id, shared through the static
 * Default instance. It saves and loads them as an XML data document through the
 * DataDocumentService overrides. Reading clears the store and refills it from the contactsModels
 * element. Writing emits the wrapper, and includes the inner element only when contacts exist.
 * RemoveEmpty drops contacts that have neither an organization nor a phone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Services.Visual_Objects.Node.Phone_Book;

namespace BRASAREX.EmergencyPlan.UI.Accidents.Services.Responsible_Persons
{
    public class ResponsibleContactsService : DataDocumentService
    {
        private const string XmlTag = "ResponsibleContactsWrapper";
        private const string ContactsModelsTag = "contactsModels";
        private readonly Dictionary<Guid, ResponsibleContactModel> _contacts = new Dictionary<Guid, ResponsibleContactModel>();

        public static readonly ResponsibleContactsService Default = new ResponsibleContactsService();

        public override string DocumentName => "ResponsibleContactsService.DataDocument";

		/// <summary>
		/// Contacts builds a new list on each call. DictionaryContacts exposes the live dictionary,
		/// so changes made through it affect the service directly.
		/// </summary>
		public List<ResponsibleContactModel> Contacts => _contacts.Values.ToList();

		public Dictionary<Guid, ResponsibleContactModel> DictionaryContacts => _contacts;

		public void AddContact(ResponsibleContactModel contact)
        {
            if (contact == null) throw new ArgumentNullException(nameof(contact));

            // A second contact with an existing Id is ignored. The object stored first is kept,
            // not replaced.
            if (!_contacts.ContainsKey(contact.Id))
            {
                _contacts.Add(contact.Id, contact);
            }
        }

        public void RemoveContact(Guid id)
        {
            if (_contacts.ContainsKey(id))
            {
                _contacts.Remove(id);
            }
        }

        public override void ClearAll()
        {
            _contacts.Clear();
        }

        public void RemoveEmpty()
        {
	        // Iterates the snapshot from Contacts, so removing entries inside the loop does not
	        // disturb the dictionary's enumeration.
	        foreach (var contact in Contacts)
	        {
                // Blank or "-" counts as missing. For example, Organization "-" with Phone " " is
                // removed, but Phone "123" keeps the contact.
                var isOrganization = !string.IsNullOrWhiteSpace(contact.Organization) && contact.Organization != "-";
                var isContact = !string.IsNullOrWhiteSpace(contact.Phone) && contact.Phone != "-";
				if (!isOrganization && !isContact)
                {
					RemoveContact(contact.Id);
                }
	        }
        }


        protected override bool UseCompression => false;

        public override void ReadXml(XmlReader reader)
        {
            if (reader == null) throw new ArgumentNullException(nameof(reader));

            // Clearing first makes a load replace the current contacts rather than merge with
            // them.
            ClearAll();

            XmlHelper.ReadXmlTag(reader, null,
                () =>
                {
                    if (reader.LocalName == ContactsModelsTag)
                    {
                        XmlHelper.ReadXmlTag(reader, null, () =>
                        {
                            // Each ResponsibleContactModel.ReadXml call must move the reader past
                            // its element, or this loop would never end.
                            while (reader.LocalName == "ResponsibleContact")
                            {
                                var contact = new ResponsibleContactModel();

                                contact.ReadXml(reader);
                                // If the file holds duplicate Ids, only the first contact with
                                // that Id survives.
                                AddContact(contact);
                            }
                        });
                    }
                }
            );
        }

        public override void WriteXml(XmlWriter writer)
        {
            if (writer == null) throw new ArgumentNullException(nameof(writer));

            XmlHelper.WriteXmlTag(writer, XmlTag, () =>
            {
                // With no contacts, only the empty wrapper is written. ReadXml then finds no
                // contactsModels element and leaves the store empty.
                if (_contacts.Count > 0)
                {
                    XmlHelper.WriteXmlTag(writer, ContactsModelsTag,
                        () =>
                        {
                            foreach (var model in _contacts.Values)
                            {
                                model.WriteXml(writer);
                            }
                        }
                    );
                }
            });
        }

    }
}
