/*
 * Backs the responsible persons form. It loads copies of the persons held by
 * ResponsiblePersonsService into one row view model each and keeps a blank row at the end for
 * entering a new person. Edits stay in the rows until SaveResponsiblePersons rebuilds the
 * service's list from every non-blank row, then rewrites the matching executors stored in each
 * position node's precautions. RemoveResponsiblePerson, by contrast, deletes from the service at
 * once.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using BRASAREX.EmergencyPlan.UI.Accidents.Services.Responsible_Persons;
using BRASAREX.EmergencyPlan.UI.Forms.Phone_Book;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Services.Visual_Objects.Node.Precautions_List;
using BRASAREX.WelmeRen.Common.Services.Visual_Objects.Node.Responsible_Persons;
using ResponsiblePersonModel = BRASAREX.WelmeRen.Common.Services.Visual_Objects.Node.Responsible_Persons.ResponsiblePersonModel;

namespace BRASAREX.EmergencyPlan.UI.Forms.Responsible_Persons
{
    internal class ResponsiblePersonsFormVM : ViewModelBase
    {
        private string _searchBoxValue;

        private RelayCommand _createNewResponsiblePersonCommand;
        private RelayCommand _saveCommand;
        private RelayCommand _openPhoneBookCommand;
        public ICommand SaveCommand =>
            _saveCommand ?? (_saveCommand = new RelayCommand(args => { SaveResponsiblePersons(); }));
        public ICommand OpenPhoneBookCommand =>
            _openPhoneBookCommand ?? (_openPhoneBookCommand = new RelayCommand(_ => { OpenPhoneBook(); }));

        /// <summary>
        /// All rows, including blank entry rows, whose Person is null.
        /// </summary>
        private readonly SmartCollection<ResponsiblePersonVM> _responsiblePersons =
            new SmartCollection<ResponsiblePersonVM>();

        public ResponsiblePersonsFormVM()
        {
            PopulateResponsiblePersons();
        }

        public ICommand CreateNewResponsiblePersonCommand =>
            _createNewResponsiblePersonCommand ?? (_createNewResponsiblePersonCommand =
                new RelayCommand(args => { CreateNewResponsiblePerson(); })
            );

        public string SearchBox
        {
            get { return _searchBoxValue; }
            set
            {
                // The value is stored trimmed, so " Chief " searches as "Chief"; an empty value
                // shows all rows.
                _searchBoxValue = value.Trim();
                RaisePropertyChanged(nameof(ResponsiblePersons));
            }
        }

        /// <summary>
        /// Blank rows are ignored, and every other row needs a non-empty position and a role other
        /// than None. With only the blank row present this is true.
        /// </summary>
        public bool EnabledOK =>
            _responsiblePersons.All(rp =>
                rp.Person == null ||
                (!string.IsNullOrEmpty(rp.PersonPosition) && rp.PersonRole != ResponsiblePersonRoles.None));

        public ReadOnlyObservableCollection<ResponsiblePersonVM> ResponsiblePersons
        {
            get
            {
                SmartCollection<ResponsiblePersonVM> searchedReadOnlyObservableCollection =
                    new SmartCollection<ResponsiblePersonVM>();

                if (!string.IsNullOrEmpty(_searchBoxValue))
                {
                    searchedReadOnlyObservableCollection.AddRange(
                        _responsiblePersons.Where(c =>
                            c.Person != null && c.PersonPosition.ToUpper().Contains(_searchBoxValue.ToUpper())));
                }

                // Without search text the wrapper sits over _responsiblePersons itself, so added
                // or removed rows appear live. With search text it wraps a fresh filtered copy
                // that changes only when the property is raised again; that filter skips blank
                // rows and compares PersonPosition case-insensitively.
                return new ReadOnlyObservableCollection<ResponsiblePersonVM>(
                    string.IsNullOrEmpty(_searchBoxValue)
                        ? _responsiblePersons
                        : searchedReadOnlyObservableCollection);
            }
        }

        private void PopulateResponsiblePersons()
        {
            _responsiblePersons.Clear();

            // Each person is copied into a new model with a new contact list, so rows edit these
            // copies rather than the service's own model objects.
            foreach (var model in ResponsiblePersonsService.Default.Persons.Select(executor =>
                new ResponsiblePersonModel
                {
                    Id = executor.Id,
                    PersonPosition = executor.PersonPosition,
                    PersonRole = executor.PersonRole,
                    PersonGroup = executor.PersonGroup,
                    PersonContacts = executor.PersonContacts?.ToList()
                }))
            {
                _responsiblePersons.Add(new ResponsiblePersonVM(model, this));
            }

            // Appends the trailing blank row after the loaded persons.
            CreateNewResponsiblePerson();
        }

        private void CreateNewResponsiblePerson(ResponsiblePersonModel responsiblePersonModel = null)
        {
            var personVM = new ResponsiblePersonVM(null, this);

            // Whenever this blank row raises NewItemWasCreated, another blank row is appended.
            personVM.NewItemWasCreated += (o, e) => { CreateNewResponsiblePerson(); };

            _responsiblePersons.Add(personVM);
        }

        public void RemoveResponsiblePerson(ResponsiblePersonVM executor)
        {
            if (executor == null)
            {
                throw new ArgumentNullException(nameof(executor));
            }

            // Built-in persons (Default group) are never removed by this method.
            if (executor.Person.PersonGroup == ResponsiblePersonGroups.Default)
            {
                return;
            }

            // A row with neither position nor role is removed without asking; otherwise the user
            // must answer Yes. A non-blank position is quoted after the confirmation text.
            if (!string.IsNullOrWhiteSpace(executor.PersonPosition) ||
                executor.PersonRole != ResponsiblePersonRoles.None)
            {
                var prefix = string.IsNullOrWhiteSpace(executor.PersonPosition) ? "" : $" '{executor.PersonPosition}'";
                var message = IoC.Language.Text(ResponsiblePersonsFormText.ConfirmationDeleteId) + prefix + "?";
                if (IoC.MessageBox.ShowAskMessage(message, false) != MessageBoxResult.Yes)
                {
                    return;
                }
            }

            // The service changes immediately, not at save time.
            ResponsiblePersonsService.Default.RemoveResponsiblePerson(executor.Person.Id);
            if (_responsiblePersons.Contains(executor))
            {
                _responsiblePersons.Remove(executor);
            }

            Refresh();
        }

        public void Refresh()
        {
            RaisePropertyChanged(nameof(EnabledOK));
        }

        public void SaveResponsiblePersons()
        {
            // Saving replaces the service's whole list, so rows missing from the form are gone
            // afterwards, and blank rows are skipped.
            ResponsiblePersonsService.Default.ClearAll();
            foreach (var executor in _responsiblePersons)
            {
                if (executor.Person != null)
                {
                    ResponsiblePersonsService.Default.AddPerson(new ResponsiblePersonModel
                    {
                        Id = executor.Person.Id,
                        PersonPosition = executor.Person.PersonPosition,
                        PersonRole = executor.Person.PersonRole,
                        PersonGroup = executor.Person.PersonGroup,
                        PersonContacts = executor.Person.PersonContacts?.ToList()
                    });
                }
            }

            ResponsiblePersonsService.Default.RemoveEmpty();

            // For every position node, each precaution executor whose Id belongs to a saved person
            // is replaced by one converted from that person's current model. Ids not found are
            // left unchanged.
            var positionNodes = IoC.Scene.Nodes(Position.CodeValue);
            var executors = ResponsiblePersonsService.Default.Persons.ToDictionary(c => c.Id, c => c);
            foreach (var node in positionNodes)
            {
                var nodePrecautions = node.GetPrecautions();
                if (nodePrecautions.Count != 0)
                {
                    foreach (var pData in nodePrecautions)
                    {
                        for (int i = 0; i < pData.Executors.Count; i++)
                        {
                            var id = pData.Executors[i].Id;
                            if (executors.ContainsKey(id))
                            {
                                var executor = executors[id];
                                pData.Executors[i] =
                                    CustomPrecautionsXmlConvertor.GetResponsiblePersonFromModel(executor);
                            }
                        }
                    }

                    // The list is assigned back only for nodes that had precautions.
                    node.Precautions = nodePrecautions;
                }
            }
        }

        private void OpenPhoneBook()
        {
            var phoneBookForm = new PhoneBookForm { Owner = IoC.Shell.OwnerForDialogs };
            // Contacts are refreshed only when the dialog returns true; any other result leaves
            // the rows as they are.
            bool? result = phoneBookForm.ShowDialog();
            if (result != true)
            {
                return;
            }

            foreach (var responsiblePerson in _responsiblePersons)
            {
                responsiblePerson.UpdateContacts();
            }

            // The rows are built again, so they show the refreshed contacts and the phone book's current entries.
            RaisePropertyChanged(nameof(ResponsiblePersons));
        }
    }
}
