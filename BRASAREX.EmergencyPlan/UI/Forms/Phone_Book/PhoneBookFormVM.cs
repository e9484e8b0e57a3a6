/*
 * Edits the phone book as a working copy. The constructor copies every contact from
 * ResponsibleContactsService, sorted by organization, into PhoneContactVM rows and then appends a
 * placeholder row with no contact. Typing an organization into the placeholder creates a model and
 * raises NewItemWasCreated, which appends a fresh placeholder, so a blank row stays at the end.
 * Nothing reaches the service until SaveCommand runs: it replaces the service contents, refreshes
 * the persons' contacts and rewrites the contacts stored in the precautions of every point node on
 * the scene.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using BRASAREX.EmergencyPlan.UI.Accidents.Services.Responsible_Persons;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Services.Visual_Objects.Node.Phone_Book;
using BRASAREX.WelmeRen.Common.Services.Visual_Objects.Node.Precautions_List;

namespace BRASAREX.EmergencyPlan.UI.Forms.Phone_Book
{
    internal class PhoneBookFormVM : ViewModelBase
    {
        private string _searchBoxValue;
        /// <summary>
        /// Every row, placeholders included; it is the source for saving, validation and search.
        /// </summary>
        private readonly SmartCollection<PhoneContactVM> _contacts = new SmartCollection<PhoneContactVM>();
        private RelayCommand _createNewContactCommand;
        private RelayCommand _saveCommand;

        public PhoneBookFormVM()
        {
            PopulateContacts();
        }

        /// <summary>
        /// Both commands are created on first access and then reused.
        /// </summary>
        public ICommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(o => { SaveContacts(); }));
        public ICommand CreateNewContactCommand => _createNewContactCommand ?? (_createNewContactCommand = new RelayCommand(args => { CreateNewContact(); }));
        public string SearchBox
        {
            get => _searchBoxValue;
            set
            {
                // Stored trimmed, so "  abc " searches for "abc". The event is raised for Contacts
                // so that the view reads the filtered list again.
                _searchBoxValue = value.Trim();
                RaisePropertyChanged(nameof(Contacts));
            }
        }

        /// <summary>
        /// Save is enabled only while every row is either a placeholder or has an organization;
        /// because the getter shows "-" as empty, a "-" organization also disables it.
        /// </summary>
        public bool EnabledSave => _contacts.All(c => c.Contact == null || !string.IsNullOrEmpty(c.Organization));
        public ReadOnlyObservableCollection<PhoneContactVM> Contacts
        {
            get
            {
                if (string.IsNullOrEmpty(_searchBoxValue))
                {
                    // Wraps _contacts itself, so rows added or removed show up at once.
                    return new ReadOnlyObservableCollection<PhoneContactVM>(_contacts);
                }
                else
                {
                    var searchedContacts = new SmartCollection<PhoneContactVM>();
                    // Placeholder rows are left out, and both sides are upper-cased, so "abc"
                    // matches "Central ABC" by organization or by phone. The result is a snapshot
                    // taken at this read.
                    searchedContacts.AddRange(_contacts.Where(c => c.Contact != null && (c.Organization.ToUpper().Contains(_searchBoxValue.ToUpper()) || c.Phone.ToUpper().Contains(_searchBoxValue.ToUpper()))));
                    return new ReadOnlyObservableCollection<PhoneContactVM>(searchedContacts);
                }
            }
        }

        private void PopulateContacts()
        {
            _contacts.Clear();

            foreach (var model in ResponsibleContactsService.Default.Contacts.OrderBy(c => c.Organization))
            {
                // Rows get copies, so edits do not touch the service's models before saving.
                var newContact = new ResponsibleContactModel
                {
                    Id = model.Id,
                    Organization = model.Organization,
                    Phone = model.Phone
                };

                _contacts.Add(new PhoneContactVM(newContact, this));
            }
            CreateNewContact();
        }

        private void CreateNewContact(ResponsibleContactModel contactModel = null)
        {
            var newContact = new PhoneContactVM(null, this);
            // Each placeholder, once turned into a contact, adds the next placeholder.
            newContact.NewItemWasCreated += (o, e) => { CreateNewContact(); };
            _contacts.Add(newContact);
        }

        public void RemoveContact(PhoneContactVM contact)
        {
            if (contact == null) throw new ArgumentNullException("contact");
            
            // Confirmation is asked only when the row has an organization or a phone; a blank row
            // is removed without asking. The text reads like the delete label + " 'City
            // hospital'?".
            if (!string.IsNullOrWhiteSpace(contact.Organization) || !string.IsNullOrWhiteSpace(contact.Phone))
            {
                var organizationSubstring = string.IsNullOrWhiteSpace(contact.Organization) ? "" : " '" + contact.Organization + "'";
                var confirmation = IoC.Language.Text(PhoneBookFormText.ConfirmationDeleteId) + organizationSubstring + "?";

                // Any answer other than Yes keeps the row.
                if (IoC.MessageBox.ShowAskMessage(confirmation, false) != System.Windows.MessageBoxResult.Yes) return;
            }

            if (_contacts.Contains(contact)) _contacts.Remove(contact);
            // The removed row may have been the only one without an organization, so save state is
            // recomputed.
            Refresh();
        }

        public void Refresh()
        {
            RaisePropertyChanged(nameof(EnabledSave));
        }

        private void SaveContacts()
        {
            // The service is cleared and refilled from the rows with a contact, so a contact
            // deleted in the form disappears from the service, and placeholders are skipped.
            ResponsibleContactsService.Default.ClearAll();

            foreach (PhoneContactVM item in _contacts)
            {
                if (item.Contact != null)
                {
                    // Another copy keeps the service from sharing model objects with the form
                    // rows.
                    var newModel = new ResponsibleContactModel
                    {
                        Id = item.Contact.Id,
                        Organization = item.Contact.Organization,
                        Phone = item.Contact.Phone
                    };
                    ResponsibleContactsService.Default.AddContact(newModel);
                }
            }

            ResponsibleContactsService.Default.RemoveEmpty();

            // Обновим контакты для всех персон в сервисе.
            ResponsiblePersonsService.Default.UpdateAllPersonContacts();

            // Runs last, after the service holds the saved contacts that the map is matched
            // against.
            UpdatePositionsContacts();
        }

        private static void UpdatePositionsContacts()
        {
            var mapPositions = IoC.Scene.Nodes(NodeType.Point);

            // ToDictionary needs the service's contact ids to be unique.
            var contactsDict = ResponsibleContactsService.Default.Contacts.ToDictionary(c => c.Id, c => c);

            foreach (INode mapNode in mapPositions)
            {
                var positions = mapNode.GetPrecautions();
                // A node without precautions has nothing to update or write back.
                if (positions.Count == 0) continue;

                foreach (var precautionsData in positions)
                {
                    // A precaution contact is replaced by a fresh copy only when its id is still
                    // in the book; otherwise it is left as it was.
                    if (precautionsData.Contact != null && contactsDict.ContainsKey(precautionsData.Contact.Id))
                    {
                        var contactModel = contactsDict[precautionsData.Contact.Id];
                        precautionsData.Contact = CustomPrecautionsXmlConvertor.GetResponsibleContactFromModel(contactModel);
                    }

                    if (precautionsData.ResponsiblePerson != null)
                    {
                        // Person contacts are rebuilt from their ids, keeping the order and
                        // dropping ids no longer in the book: [A, B] with B deleted becomes [A],
                        // carrying A's current phone.
                        var personContactIds = precautionsData.ResponsiblePerson.PersonContacts.Select(c => c.Id).ToList();
                        precautionsData.ResponsiblePerson.PersonContacts.Clear();

                        foreach (Guid contactId in personContactIds)
                        {
                            if (contactsDict.ContainsKey(contactId))
                            {
                                var contactModel = contactsDict[contactId];
                                precautionsData.ResponsiblePerson.PersonContacts.Add(CustomPrecautionsXmlConvertor.GetResponsibleContactFromModel(contactModel));
                            }
                        }
                    }

                    foreach (var executorPerson in precautionsData.Executors)
                    {
                        // Null executors are skipped.
                        if (executorPerson == null) continue;
                        var personContactIds = executorPerson.PersonContacts.Select(c => c.Id).ToList();
                        executorPerson.PersonContacts.Clear();

                        foreach (Guid contactId in personContactIds)
                        {
                            if (contactsDict.ContainsKey(contactId))
                            {
                                var contactModel = contactsDict[contactId];
                                executorPerson.PersonContacts.Add(CustomPrecautionsXmlConvertor.GetResponsibleContactFromModel(contactModel));
                            }
                        }
                    }
                }

                // Writes the edited list back to the node.
                mapNode.Precautions = positions;
            }
        }
    }

    /// <summary>
    /// One row of the phone book. A null contact marks the placeholder row, whose edit elements are
    /// hidden and which never shows a validation error.
    /// </summary>
    internal class PhoneContactVM : ViewModelBase, IDataErrorInfo
    {
        private ResponsibleContactModel _contact;
        private readonly PhoneBookFormVM _parentVm;

        private RelayCommand _deleteCommand;
        public ICommand DeleteCommand => _deleteCommand ?? (_deleteCommand = new RelayCommand(e => { Delete(); }));

        public PhoneContactVM(ResponsibleContactModel contact, PhoneBookFormVM parentVm)
        {
            // The parent is required because the setters and Delete call back into it.
            _parentVm = parentVm ?? throw new ArgumentNullException("parentVm");

            _contact = contact;
            Refresh();
        }

        public event EventHandler NewItemWasCreated;

        public ResponsibleContactModel Contact => _contact;

        public System.Windows.Visibility EditElementsVisibility => _contact == null ? System.Windows.Visibility.Hidden : System.Windows.Visibility.Visible;

        public string Organization
        {
            // The "-" placeholder is shown as empty text, and a placeholder row gives null.
            get => _contact?.Organization == "-" ? "" : _contact?.Organization;
            set
            {
                // The first organization typed into a placeholder turns it into a real contact.
                // Only leading spaces are trimmed, so "  Clinic " becomes "Clinic ".
                if (_contact == null) CreateNewItem();
                if (_contact != null) _contact.Organization = value.TrimStart();

                RaisePropertyChanged(nameof(Organization));
                // Lets the parent recompute whether saving is allowed.
                _parentVm.Refresh();
            }
        }

        public string Phone
        {
            get => _contact?.Phone == "-" ? "" : _contact?.Phone;
            set
            {
                // A phone cannot start a new contact; an organization has to be entered first.
                if (_contact == null) return;
                _contact.Phone = value;
                RaisePropertyChanged(nameof(Phone));
            }
        }

        /// <summary>
        /// The model is created before the event, so the parent adds the next placeholder only
        /// after this row already shows as a contact.
        /// </summary>
        private void CreateNewItem()
        {
            _contact = new ResponsibleContactModel();
            RaisePropertyChanged(nameof(EditElementsVisibility));

            Refresh();
            NewItemWasCreated?.Invoke(this, EventArgs.Empty);
        }

        private void Delete()
        {
            // The placeholder row cannot be deleted.
            if (_contact == null) return;
            _parentVm.RemoveContact(this);
        }

        private void Refresh()
        {
            RaisePropertyChanged(nameof(Organization));
            RaisePropertyChanged(nameof(Phone));
        }

        #region IDataErrorInfo

        public string this[string columnName]
        {
            get
            {
                string result = string.Empty;
                if (Contact == null) return result;

                // Only Organization is validated: an empty value, or "-", gives the mandatory
                // message, and an empty string means no error.
                if (columnName == nameof(Organization) && string.IsNullOrEmpty(Organization)) result = IoC.Language.Text(PhoneBookFormText.OrganizationIsMandatoryId);

                return result;
            }
        }

        /// <summary>
        /// No error is reported for the row as a whole.
        /// </summary>
        public string Error { get { return null; } }

        #endregion
    }
}
