/*
 * Keeps responsible persons in a dictionary keyed by Id, shared through the static Default
 * instance. It offers views sorted by group and then by position, and filters them by role flag.
 * Three built-in persons have fixed Ids, with a localized position and a role chosen by type. They
 * are created on demand, and are also created after a file's persons are read. Person contacts are
 * rebuilt by looking them up in ResponsibleContactsService.Default. The store is saved and loaded
 * as XML like the contacts service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Services.Visual_Objects.Node.Precautions_List;
using BRASAREX.WelmeRen.Common.Services.Visual_Objects.Node.Responsible_Persons;

namespace BRASAREX.EmergencyPlan.UI.Accidents.Services.Responsible_Persons
{
    public class ResponsiblePersonsService : DataDocumentService
    {
        private const string XmlTag = "ResponsiblePersonsWrapper";
        private const string PersonsModelsTag = "personsModels";
        private readonly Dictionary<Guid, ResponsiblePersonModel> _persons =
            new Dictionary<Guid, ResponsiblePersonModel>();

        /// <summary>
        /// The fixed Ids let the built-in persons be found again after a save and load. Because
        /// AddPerson skips existing Ids, they are never duplicated.
        /// </summary>
        public static readonly Guid DefaultAccidentResponseDirectorId =
            new Guid("4600e167-a403-4ae7-a8a8-13b6ef789ea6"); // Руководитель ликвидации аварий
        public static readonly Guid DefaultMineRescueOperationsDirectorId =
            new Guid("744584e9-9249-48bf-9d0a-3442fcceb3f6"); // Руководитель горно-спасательных работ
        public static readonly Guid DefaultOperatorId =
            new Guid("2dc75a98-58a8-4f65-b555-89a31d0f35c0"); // Диспетчер
        public static readonly ResponsiblePersonsService Default = new ResponsiblePersonsService();

        public override string DocumentName => "ResponsiblePersonsService.DataDocument";

        /// <summary>
        /// Builds a new sorted list on each call. RemoveEmpty iterates this list so it can remove
        /// entries while looping.
        /// </summary>
        public List<ResponsiblePersonModel> Persons => _persons.Values.OrderBy(p => p.PersonGroup).ThenBy(p => p.PersonPosition).ToList();

        /// <summary>
        /// These are lazy queries, so each enumeration reflects the current dictionary. Adding or
        /// removing persons while enumerating one of them would throw.
        /// </summary>
        public IEnumerable<ResponsiblePersonModel> Executors => _persons.Values.Where(p => PersonHasRole(p, ResponsiblePersonRoles.Executor)).OrderBy(p => p.PersonGroup).ThenBy(p => p.PersonPosition);

        public IEnumerable<ResponsiblePersonModel> ResponsiblePersons => _persons.Values.Where(p => PersonHasRole(p, ResponsiblePersonRoles.Responsible)).OrderBy(p => p.PersonGroup).ThenBy(p => p.PersonPosition);


        public static bool PersonHasRole(ResponsiblePersonModel person, ResponsiblePersonRoles role)
        {
            // HasFlag checks bits, so a person whose role includes both Executor and Responsible
            // appears in both filtered views.
            return person.PersonRole.HasFlag(role);
        }

        public void AddPerson(ResponsiblePersonModel person)
		{
			if (person == null) throw new ArgumentNullException(nameof(person));

			if (!_persons.ContainsKey(person.Id))
			{
				_persons.Add(person.Id, person);
			}
		}

		/// <summary>
		/// An unknown Id is ignored.
		/// </summary>
		public void RemoveResponsiblePerson(Guid templateId)
        {
            if (_persons.ContainsKey(templateId))
            {
                _persons.Remove(templateId);
            }
        }

        /// <summary>
        /// Returns a fresh list that is empty for an unknown person. Each of the person's contacts
        /// is looked up by Id in the shared contacts service, and contacts not found there are
        /// dropped. For example, if a person holds contacts A and B but the service knows only A,
        /// the result is [A], converted from the service's model rather than from the person's
        /// stored copy.
        /// </summary>
        private List<ResponsibleContact> GetPersonContacts(Guid personId)
        {
            var newContacts = new List<ResponsibleContact>();

			if (!_persons.ContainsKey(personId))
			{
                return newContacts;
			}

		    var allContacts = ResponsibleContactsService.Default.DictionaryContacts;
			var contacts = _persons[personId].PersonContacts;
            foreach (var contact in contacts)
            {
                if (!allContacts.ContainsKey(contact.Id))
	            {
                    continue;
	            }

                var newContact = allContacts[contact.Id];
                newContacts.Add(CustomPrecautionsXmlConvertor.GetResponsibleContactFromModel(newContact));
            }

            return newContacts;
        }

        /// <summary>
        /// Replaces every person's contacts, so it should run after
        /// ResponsibleContactsService.Default has been loaded. With an empty contacts store, every
        /// person ends up with no contacts.
        /// </summary>
        public void UpdateAllPersonContacts()
        {
	        foreach (var person in _persons)
	        {
                // Only the value's property changes, not the dictionary, so this assignment does
                // not break the enumeration.
                person.Value.PersonContacts = GetPersonContacts(person.Key);
            }
        }

        public override void ClearAll()
        {
            _persons.Clear();
        }

        public void RemoveEmpty()
        {
	        foreach (var person in Persons)
	        {
                // A person is kept if any one of three things holds: a position that is not blank
                // or "-", at least one contact, or a non-zero role. Position "-" with no contacts
                // and role 0 is removed. The built-in persons always have a position and a role
                // when created, so they survive.
                var isPosition = !string.IsNullOrWhiteSpace(person.PersonPosition) && person.PersonPosition != "-";
                var isContacts = person.PersonContacts.Count > 0;
                var isRole = person.PersonRole != 0;
				if (!isPosition && !isContacts && !isRole)
                {
					RemoveResponsiblePerson(person.Id);
                }
	        }
        }

        public ResponsiblePersonModel GetDefaultPerson(ResponsiblePersonDefaults type)
        {
            // An existing entry with the default Id is returned as stored, even if it has been
            // edited. Otherwise the built-in person is added, and the second lookup finds it.
            var id = GetDefaultPersonId(type);
            if (_persons.ContainsKey(id))
            {
                return _persons[id];
            }

            AddDefaultPerson(type);

            return _persons.ContainsKey(id) ? _persons[id] : null;
        }

        public ResponsiblePerson GetAccidentResponseDirector()
        {
            var person = GetDefaultPerson(ResponsiblePersonDefaults.AccidentResponseDirector);
            // Converts the model to a ResponsiblePerson, and passes null through as null.
            return person == null ? null : CustomPrecautionsXmlConvertor.GetResponsiblePersonFromModel(person);
        }

        public void AddAllDefaultPersons()
        {
            // Each add is skipped when the Id already exists, so repeated calls are harmless and
            // do not overwrite edited defaults.
            AddDefaultPerson(ResponsiblePersonDefaults.Operator);
			AddDefaultPerson(ResponsiblePersonDefaults.AccidentResponseDirector);
			AddDefaultPerson(ResponsiblePersonDefaults.MineRescueOperationsDirector);
		}

        private void AddDefaultPerson(ResponsiblePersonDefaults type)
        {
            // The position text is fixed in the language active at creation. Persons already
            // stored keep their saved text.
            var operatorPerson = new ResponsiblePersonModel
            {
                Id = GetDefaultPersonId(type),
                PersonPosition = GetDefaultPersonName(type),
                PersonRole = GetDefaultPersonRole(type),
                PersonGroup = ResponsiblePersonGroups.Default
            };

            AddPerson(operatorPerson);
        }

        private static ResponsiblePersonRoles GetDefaultPersonRole(ResponsiblePersonDefaults type)
        {
            switch (type)
            {
                case ResponsiblePersonDefaults.AccidentResponseDirector:
                    return ResponsiblePersonRoles.Responsible;
                case ResponsiblePersonDefaults.MineRescueOperationsDirector:
                    return ResponsiblePersonRoles.Responsible;
                case ResponsiblePersonDefaults.Operator:
                    return ResponsiblePersonRoles.Executor;
                default:
                    // Each of the three type mappings throws for a value it does not list.
                    throw new ArgumentOutOfRangeException();
            }
        }

        private static Guid GetDefaultPersonId(ResponsiblePersonDefaults type)
        {
            switch (type)
            {
                case ResponsiblePersonDefaults.AccidentResponseDirector:
                    return DefaultAccidentResponseDirectorId;
                case ResponsiblePersonDefaults.MineRescueOperationsDirector:
                    return DefaultMineRescueOperationsDirectorId;
                case ResponsiblePersonDefaults.Operator:
                    return DefaultOperatorId;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private static string GetDefaultPersonName(ResponsiblePersonDefaults type)
        {
	        // The language flag is read on every call rather than cached.
	        var isEnglish = IoC.LanguageIsEnglish;
            switch (type)
            {
                case ResponsiblePersonDefaults.AccidentResponseDirector:
                    return isEnglish ? "Accident response director" : "Руководитель ликвидации аварий";
                case ResponsiblePersonDefaults.MineRescueOperationsDirector:
                    return isEnglish ? "Mine rescue operations director" : "Руководитель горно-спасательных работ";
                case ResponsiblePersonDefaults.Operator:
                    return isEnglish ? "Operator" : "Диспетчер";
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        protected override bool UseCompression => false;

        public override void ReadXml(XmlReader reader)
        {
            if (reader == null) throw new ArgumentNullException(nameof(reader));

            // Clearing first makes a load replace the current persons.
            ClearAll();

            XmlHelper.ReadXmlTag(reader, null,
                () =>
                {
                    if (reader.LocalName == PersonsModelsTag)
                    {
                        XmlHelper.ReadXmlTag(reader, null, () =>
                        {
                            // Each ResponsiblePersonModel.ReadXml call must move the reader past
                            // its element, or this loop would never end.
                            while (reader.LocalName == "ResponsiblePersons")
                            {
                                var person = new ResponsiblePersonModel();

                                person.ReadXml(reader);
                                AddPerson(person);
                            }

                            // The defaults are added after the file's persons, so saved entries
                            // with the same Ids take precedence and only missing defaults are
                            // filled in. This runs only when the personsModels element is present.
                            AddAllDefaultPersons();  // резервные ответственные лица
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
                // With no persons, only the empty wrapper is written. Reading that back adds no
                // defaults until GetDefaultPerson or AddAllDefaultPersons is called.
                if (_persons.Count > 0)
                {
                    XmlHelper.WriteXmlTag(writer, PersonsModelsTag,
                        () =>
                        {
                            foreach (var model in _persons.Values)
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
