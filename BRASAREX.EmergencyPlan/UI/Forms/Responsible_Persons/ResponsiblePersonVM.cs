/*
 * View model of one row in the responsible-persons form, wrapping a ResponsiblePersonModel or, in
 * the blank row, none. Setting the position, role or a contact on the blank row first creates an
 * empty model and raises NewItemWasCreated, then stores the value and asks the parent form to
 * refresh. Contacts are held as converted copies of phone-book models, which UpdateContacts
 * re-reads from the current phone book.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using BRASAREX.EmergencyPlan.UI.Accidents.Services.Responsible_Persons;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Services.Visual_Objects.Node.Phone_Book;
using BRASAREX.WelmeRen.Common.Services.Visual_Objects.Node.Precautions_List;
using BRASAREX.WelmeRen.Common.Services.Visual_Objects.Node.Responsible_Persons;

namespace BRASAREX.EmergencyPlan.UI.Forms.Responsible_Persons
{
    /// <summary>
    /// Строка ответственного лица; пустая строка (без лица) служит для ввода нового.
    /// </summary>
    internal class ResponsiblePersonVM : ViewModelBase
    {
        private ResponsiblePersonModel _person;
        private readonly ResponsiblePersonsFormVM _parentVm;
        private RelayCommand _deleteCommand;

        public ResponsiblePersonVM(ResponsiblePersonModel person, ResponsiblePersonsFormVM parentVm)
        {
            _parentVm = parentVm ?? throw new ArgumentNullException(nameof(parentVm));
            _person = person;
        }

        public event EventHandler NewItemWasCreated;

        public ResponsiblePersonModel Person => _person;

        /// <summary>
        /// On the blank row the command runs but does nothing, since there is no person to remove;
        /// the removal itself is left to the parent form.
        /// </summary>
        public ICommand DeleteCommand => _deleteCommand ?? (_deleteCommand = new RelayCommand(e => { if (_person != null) _parentVm.RemoveResponsiblePerson(this); }));

        public string PersonPosition
        {
            // The stored "-" marker is shown as an empty field.
            get => _person?.PersonPosition == "-" ? "" : _person?.PersonPosition;
            set
            {
                if (_person == null) CreateNewItem();
                // Leading spaces are cut off, trailing ones kept.
                _person.PersonPosition = value.TrimStart();
                RaisePropertyChanged(nameof(PersonPosition));
                _parentVm.Refresh();
            }
        }

        public ResponsiblePersonRoles PersonRole
        {
            // The blank row shows the None role.
            get => _person?.PersonRole ?? ResponsiblePersonRoles.None;
            set
            {
                if (_person == null) CreateNewItem();
                _person.PersonRole = value;
                RaisePropertyChanged(nameof(PersonRole));
                _parentVm.Refresh();
            }
        }

        /// <summary>
        /// The blank row, or a person without a contact list, gets a new empty list on each read,
        /// so adding to it stores nothing.
        /// </summary>
        public List<ResponsibleContact> PersonContacts => _person?.PersonContacts ?? new List<ResponsibleContact>();

        /// <summary>
        /// Контакт, выбранный в телефонном справочнике: добавляется к контактам лица, уже добавленный снимается.
        /// </summary>
        public ResponsibleContactModel ToggledContact
        {
            get => null;
            set
            {
                if (value == null) return;
                if (_person == null) CreateNewItem();
                // Removing by id and comparing counts decides the toggle. With contacts [X],
                // choosing X gives [] because the count drops. Choosing Y leaves the count
                // unchanged, so a converted copy is appended, giving [X, Y].
                var contacts = _person.PersonContacts.Where(c => c.Id != value.Id).ToList();
                if (contacts.Count == _person.PersonContacts.Count) contacts.Add(CustomPrecautionsXmlConvertor.GetResponsibleContactFromModel(value));
                _person.PersonContacts = contacts;
                RaisePropertyChanged();
                RaisePropertyChanged(nameof(PersonContacts));
                _parentVm.Refresh();
            }
        }

        /// <summary>
        /// Берёт контакты лица заново из телефонного справочника; удалённые из справочника выпадают.
        /// </summary>
        public void UpdateContacts()
        {
            if (_person?.PersonContacts == null) return;
            var allContacts = ResponsibleContactsService.Default.DictionaryContacts;
            // Contacts whose id is missing from the phone-book dictionary are dropped, and the
            // rest are rebuilt from the current entries, picking up edited details.
            _person.PersonContacts = _person.PersonContacts.Where(c => allContacts.ContainsKey(c.Id))
                .Select(c => CustomPrecautionsXmlConvertor.GetResponsibleContactFromModel(allContacts[c.Id])).ToList();
        }

        private void CreateNewItem()
        {
            // A fresh empty model replaces the blank state, and listeners hear of it before the
            // setter stores its value.
            _person = new ResponsiblePersonModel();
            NewItemWasCreated?.Invoke(this, EventArgs.Empty);
        }
    }
}
