/*
 * Keeps the editable list of event rows for one flow scheme position and converts between that
 * list and the position's stored precautions. Initialize loads the precautions, sorted by number,
 * as EventVM rows and appends a blank row; a blank row that raises NewItemWasCreated causes
 * another to be appended. Every change to the list renumbers all rows from 1. Events returns
 * either the full list or a filtered copy matching the search text. Save rebuilds the position's
 * precautions from the non-empty rows, and the dialog commands refresh executor and sensor choices
 * on every row once a dialog is confirmed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using BRASAREX.EmergencyPlan.UI.Accidents.Services.Events;
using BRASAREX.EmergencyPlan.UI.Accidents.Services.Responsible_Persons;
using BRASAREX.EmergencyPlan.UI.Forms.Phone_Book;
using BRASAREX.EmergencyPlan.UI.Forms.Responsible_Persons;
using BRASAREX.EmergencyPlan.UI.Forms.SensorsData;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Services.Visual_Objects.Node.Responsible_Persons;

namespace BRASAREX.EmergencyPlan.UI.Forms.PositionRedactor
{
    using Sensors = BRASAREX.WelmeRen.Common.Sensors;

    /// <summary>
    /// View-Model for <see cref="EventsPositionRedactorSection"/>.
    /// </summary>
    public class EventsPositionRedactorSectionVM : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// This is the master list in display order, including the trailing blank row. Adding,
        /// removing, numbering and saving always work on this list, never on a filtered copy.
        /// </summary>
        private readonly SmartCollection<EventVM> _events = new SmartCollection<EventVM>();

        private RelayCommand _createNewEventCommand;
        private RelayCommand _saveCommand;

        private RelayCommand _openExecutorsCommand;
        private RelayCommand _openPhoneBookCommand;

        private RelayCommand _openSensorsCommand;

        private string _searchBoxValue;
        private INode _currentPosition;

        private PositionRedactorFormVM _parentVM;

        #endregion
        #region Properties

        /// <summary>
        /// Creates new empty event data command.
        /// </summary>
        public ICommand CreateNewEventCommand
        {
            get
            {
                return _createNewEventCommand ?? (_createNewEventCommand = new RelayCommand(_ =>
                {
                    CreateNewEvent();
                }));
            }
        }

        /// <summary>
        /// Saves events data.
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(_ =>
                {
                    Save();
                }));
            }
        }


        /// <summary>
        /// Opens form to edit phone book.
        /// </summary>
        public ICommand OpenPhoneBookCommand
        {
            get
            {
                return _openPhoneBookCommand ?? (_openPhoneBookCommand = new RelayCommand(_ =>
                {
                    OpenPhoneBook();
                }));
            }
        }

        /// <summary>
        /// Opens form to edit executors.
        /// </summary>
        public ICommand OpenExecutorsCommand
        {
            get
            {
                return _openExecutorsCommand ?? (_openExecutorsCommand = new RelayCommand(_ =>
                {
                    OpenExecutors();
                }));
            }
        }

        /// <summary>
        /// Opens form to edit sensors.
        /// </summary>
        public ICommand OpenSensorsCommand
        {
            get
            {
                return _openSensorsCommand ?? (_openSensorsCommand = new RelayCommand(_ =>
                {
                    OpenSensors();
                }));
            }
        }

        /// <summary>
        /// Events collection.
        /// </summary>
        public SmartCollection<EventVM> Events
        {
            get
            {
                var searchData = new SmartCollection<EventVM>();

                if (!String.IsNullOrEmpty(_searchBoxValue))
                {
                    // A row matches when its comment is non-empty and either its comment or its
                    // number contains the search text; case is ignored because both sides go
                    // through ToUpper. For example, the text '12' matches rows numbered 12 and
                    // 112. Rows with an empty comment never match, even when their number does.
                    searchData.AddRange(_events.Where(e =>
                        !String.IsNullOrEmpty(e.Comment) &&
                        (e.Comment.ToUpper().Contains(_searchBoxValue.ToUpper()) ||
                         e.Number.ToUpper().Contains(_searchBoxValue.ToUpper()))));
                }

                // While a search is active, the result is a new collection, so anything added to
                // it does not reach _events.
                return String.IsNullOrEmpty(_searchBoxValue) 
                    ? _events 
                    : searchData;
            }
        }

        /// <summary>
        /// Search box value.
        /// </summary>
        public string SearchBox
        {
            get => _searchBoxValue;
            set
            {
                // Trimming means a whitespace-only entry clears the filter. A null value throws
                // NullReferenceException at Trim.
                _searchBoxValue = value.Trim();

                RaisePropertyChanged(nameof(Events));
            }
        }
        #endregion
        #region ctor

		/// <summary>
        /// Initializes a new instance of the <see cref="EventsPositionRedactorSectionVM"/> class.
        /// </summary>
        public EventsPositionRedactorSectionVM()
		{
            // Any add, remove or clear renumbers every row by its position. For example, removing
            // the second of rows 1, 2 and 3 leaves the others numbered 1 and 2.
            _events.CollectionChanged += (sender, data) =>
            {
                ReorderEvents();
            };
		}
        #endregion
        #region Methods

        /// <summary>
        /// Create events list view.
        /// </summary>
        private void PopulateEvents()
        {
            _events.Clear();

            var eventsSortedByOrder = _currentPosition.GetPrecautions().OrderBy(p => p.PrecautionNumber);

            // ToDictionary throws ArgumentException if two executors share an Id. The dictionary
            // only serves to drop stored executors whose Id the service no longer lists.
            var allExecutors = ResponsiblePersonsService.Default.Executors.ToDictionary(p => p.Id, p => p);
            var defaultResponsiblePerson = ResponsiblePersonsService.Default.GetAccidentResponseDirector();

            foreach (var e in eventsSortedByOrder)
            {
                // A precaution without a responsible person is shown with the accident response
                // director.
                var responsiblePerson = e.ResponsiblePerson ?? defaultResponsiblePerson;
                var executors = e.Executors.Where(executor => allExecutors.ContainsKey(executor.Id)).ToList();
                // Only the first sensor is kept. The default sensor id becomes null, so a row on
                // default confirmation carries no sensor.
                var sensor = e.Sensors.Any() ? e.Sensors?.First() : null;
                if (sensor?.Id == EventVM.DefaultSensorId)
                {
                    sensor = null;
                }
                // The stored PrecautionNumber is copied here, but ReorderEvents overwrites it as
                // soon as the row is added.
                var eventModel = new EventsModel()
                {
                    Id = e.Id,
                    Number = e.PrecautionNumber.ToString(),
                    Comment = e.PrecautionComment,
					Accept = e.PrecautionAccept,
                    Sensor = sensor,
                    Executors = executors,
                    ResponsiblePerson = responsiblePerson,
                    Contact = e.Contact,
                };

                _events.Add(new EventVM(eventModel, this));
            }

            CreateNewEvent();
        }
        /// <summary>
        /// Create new empty event data.
        /// </summary>
        private void CreateNewEvent()
        {
            // The new row is built without a model. Its NewItemWasCreated event appends a further
            // blank row.
            var newEvent = new EventVM(null, this);
            newEvent.NewItemWasCreated += (sender, data) =>
            {
                CreateNewEvent();
            };

            _events.Add(newEvent);
        }
        /// <summary>
        /// Removes selected event.
        /// </summary>
        /// <param name="eventData">Event data to remove.</param>
        public void RemoveEvent(EventVM eventData)
        {
            if (eventData == null)
            {
                throw new ArgumentNullException(nameof(eventData));
            }

            // Confirmation is asked only when the row has a comment, a number or executors. The
            // message is the delete text, then the quoted comment if there is one, then '?', for
            // example Delete event 'Evacuate'?. Any answer other than Yes leaves the list
            // unchanged.
            if (!String.IsNullOrWhiteSpace(eventData.Comment) ||
                !String.IsNullOrWhiteSpace(eventData.Number) ||
                eventData.SelectedExecutors.Count > 0)
            {
                var comment = String.IsNullOrWhiteSpace(eventData.Comment) ? "" : $" '{eventData.Comment}'";
                var message = IoC.Language.Text(EventsPositionRedactorSectionText.ConfirmationDeleteId) + comment + "?";
                if (IoC.MessageBox.ShowAskMessage(message, false) != System.Windows.MessageBoxResult.Yes)
                {
                    return;
                }
            }

            if (_events.Contains(eventData))
            {
                _events.Remove(eventData);
            }

            // The parent refresh runs even when the row was not in the list.
            Refresh();
        }
        /// <summary>
        /// Initializes event list for specified flow scheme position.
        /// </summary>
        /// <param name="currentPosition">Flow scheme position to redact.</param>
        /// <param name="parentVM">Parent VM.</param>
        public void Initialize(INode currentPosition, PositionRedactorFormVM parentVM)
        {
            _currentPosition = currentPosition;
            _parentVM = parentVM;

            PopulateEvents();
        }
        /// <summary>
        /// Save events data.
        /// </summary>
        public void Save()
        {
            // Numbers are reassigned from 1 over the saved rows only, so skipped rows leave no
            // gaps. For example, rows 1, an empty row and 3 are saved as 1 and 2.
            int orderIndex = 0;

            var precautions = new List<PrecautionsData>();

            foreach (var e in _events)
            {
                if (e.Event == null)
                {
                    continue;
                }

                // A row is skipped when its number, comment, executors and selected responsible
                // person are all empty.
                if (String.IsNullOrEmpty(e.Number) && String.IsNullOrEmpty(e.Comment) &&
                    e.SelectedExecutors.Count == 0 && e.SelectedResponsiblePerson == null)
                {
                    continue;
                }

                var sensors = new List<Sensors>();
                if (e.Sensor != null)
                {
                    sensors.Add(e.Sensor.Copy());
                }

                var executors = e.SelectedExecutors.Select(executor => executor.Copy()).ToList();

                var precaution = new PrecautionsData()
                {
                    Id = e.Id,
                    PrecautionNumber = ++orderIndex,
                    PrecautionComment = e.Comment,
					PrecautionAccept = e.Accept,
                    Sensors = sensors,
                    Executors = executors,
                    ResponsiblePerson = e.ResponsiblePerson?.Copy(),
                    Contact = e.Contact?.Copy(),
                };

                precautions.Add(precaution);
            }
            
            // The loop already assigns rising numbers, so this sort keeps the loop's order. The
            // result replaces the position's whole precaution list.
            var sortedPrecautions = precautions.OrderBy(p => p.PrecautionNumber).ToList();

            _currentPosition.Precautions = sortedPrecautions;
        }
        /// <summary>
        /// Refresh position data.
        /// </summary>
        public void Refresh()
        {
            _parentVM?.Refresh();
        }
        /// <summary>
        /// Check if all event data are valid.
        /// </summary>
        public bool IsValidate()
        {
            // && binds tighter than ||, so a row passes when it has no Event, or when its comment,
            // number, executors and selected responsible person are all set. An empty list counts
            // as valid.
            return _events.All(rp =>
                rp.Event == null || 
                !String.IsNullOrEmpty(rp.Comment) &&
                !String.IsNullOrEmpty(rp.Number) &&
                rp.SelectedExecutors.Count > 0 &&
                rp.SelectedResponsiblePerson != null);
        }
        /// <summary>
        /// Reorder events.
        /// </summary>
        private void ReorderEvents()
        {
            int index = 0;
            foreach (var eventData in _events)
            {
                eventData.Number = (++index).ToString();
            }
        }
        /// <summary>
        /// Opens form to edit phone book.
        /// </summary>
        private void OpenPhoneBook()
        {
            // Each dialog is modal and owned by the shell's dialog owner. Only a true result
            // updates the rows, and it updates every row in _events, not just those a search
            // shows.
            var form = new PhoneBookForm
            {
                Owner = IoC.Shell.OwnerForDialogs
            };

            if (form.ShowDialog() == true)
            {
                UpdateExecutors();
            }
        }
        /// <summary>
        /// Opens form to edit executors.
        /// </summary>
        private void OpenExecutors()
        {
            var form = new ResponsiblePersonsForm
            {
                Owner = IoC.Shell.OwnerForDialogs
            };

            if (form.ShowDialog() == true)
            {
                UpdateExecutors();
            }
        }

        /// <summary>
        /// Updates executors in all positions.
        /// </summary>
        private void UpdateExecutors()
        {
            foreach (var point in _events)
            {
                point.UpdateExecutors();
            }
        }

        private void OpenSensors()
        {
            var form = new SensorsForm
            {
                Owner = IoC.Shell.OwnerForDialogs
            };
            if (form.ShowDialog() == true)
            {
                foreach (var point in _events)
                {
                    point.UpdateConfirmationsList();
                }
            }
        }

        #endregion
    }
}
