/*
 * View model of one measure row in the position redactor's events section, wrapping an EventsModel
 * or, for the blank row, none. Editing the comment, sensor, executors or responsible person on the
 * blank row first creates the model and raises NewItemWasCreated, then applies the edit. Executors
 * and the responsible person are stored as converted copies of responsible-person models. The
 * Update methods re-read them, and the sensor, from the current lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.EmergencyPlan.UI.Accidents.Services.Events;
using BRASAREX.EmergencyPlan.UI.Accidents.Services.Precaution_Sensors;
using BRASAREX.EmergencyPlan.UI.Accidents.Services.Responsible_Persons;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Services.Visual_Objects.Node.Precautions_List;
using BRASAREX.WelmeRen.Common.Services.Visual_Objects.Node.Responsible_Persons;

namespace BRASAREX.EmergencyPlan.UI.Forms.PositionRedactor
{
    using Sensors = BRASAREX.WelmeRen.Common.Sensors;

    /// <summary>
    /// Строка мероприятия позиции; пустая строка (без мероприятия) служит для ввода нового.
    /// </summary>
    public class EventVM : ViewModelBase
    {
        /// <summary>
        /// Датчик «по умолчанию»: показывается и сохраняется как отсутствие датчика.
        /// </summary>
        public static readonly Guid DefaultSensorId = new Guid("5d0c7f8e-2b1a-4c39-9e64-8a3f1d2b7c05");

        private EventsModel _event;
        /// <summary>
        /// Holds the blank row's number so that CreateNewItem can pass it into the new model; the
        /// setter keeps it in step with an existing model's number too.
        /// </summary>
        private string _number;
        private readonly EventsPositionRedactorSectionVM _parentVm;

        public EventVM(EventsModel eventModel, EventsPositionRedactorSectionVM parentVm)
        {
            _parentVm = parentVm ?? throw new ArgumentNullException(nameof(parentVm));
            _event = eventModel;
        }

        public event EventHandler NewItemWasCreated;

        public EventsModel Event => _event;

        public Guid Id => _event?.Id ?? Guid.Empty;

        public string Number
        {
            // The blank row keeps its number too, since the section numbers every row.
            get => _event != null ? _event.Number : _number;
            set
            {
                _number = value;
                if (_event != null) _event.Number = value;
                RaisePropertyChanged();
            }
        }

        public string Comment
        {
            get => _event?.Comment;
            set
            {
                // The blank row becomes a real measure before the comment is stored, and
                // NewItemWasCreated fires while the comment is still unset.
                if (_event == null) CreateNewItem();
                _event.Comment = value;
                RaisePropertyChanged();
                _parentVm.Refresh();
            }
        }

        public bool Accept
        {
            get => _event?.Accept ?? true;
            set
            {
                // Acceptance cannot create a measure: on the blank row the setter does nothing and
                // the getter keeps reporting true.
                if (_event == null) return;
                _event.Accept = value;
                RaisePropertyChanged();
            }
        }

        public Sensors Sensor
        {
            get => _event?.Sensor;
            set
            {
                if (_event == null) CreateNewItem();
                // Choosing the default sensor entry stores null, so the measure has no sensor; any
                // other value is stored as given.
                _event.Sensor = value?.Id == DefaultSensorId ? null : value;
                RaisePropertyChanged();
            }
        }

        public ResponsiblePerson ResponsiblePerson => _event?.ResponsiblePerson;

        public ResponsibleContact Contact => _event?.Contact;

        public List<ResponsiblePerson> SelectedExecutors => _event?.Executors ?? new List<ResponsiblePerson>();

        /// <summary>
        /// Исполнитель, выбранный в списке: добавляется к исполнителям мероприятия, уже добавленный снимается.
        /// </summary>
        public ResponsiblePersonModel ToggledExecutor
        {
            get => null;
            set
            {
                if (value == null) return;
                if (_event == null) CreateNewItem();
                // Removing by id and comparing counts decides the toggle. With executors A and B,
                // choosing B leaves [A] because the count drops from 2 to 1. Choosing C leaves the
                // count at 2, so a converted copy of C is appended.
                var executors = _event.Executors.Where(e => e.Id != value.Id).ToList();
                if (executors.Count == _event.Executors.Count) executors.Add(CustomPrecautionsXmlConvertor.GetResponsiblePersonFromModel(value));
                _event.Executors = executors;
                RaisePropertyChanged();
                RaisePropertyChanged(nameof(SelectedExecutors));
                _parentVm.Refresh();
            }
        }

        public ResponsiblePersonModel SelectedResponsiblePerson
        {
            get => _event?.ResponsiblePerson == null
                ? null
                : ResponsiblePersonsService.Default.ResponsiblePersons.FirstOrDefault(p => p.Id == _event.ResponsiblePerson.Id);
            set
            {
                if (_event == null) CreateNewItem();
                _event.ResponsiblePerson = value == null ? null : CustomPrecautionsXmlConvertor.GetResponsiblePersonFromModel(value);
                RaisePropertyChanged();
                _parentVm.Refresh();
            }
        }

        /// <summary>
        /// Перечитывает исполнителей и ответственное лицо из списка ответственных лиц; удалённые
        /// из списка исполнители выпадают.
        /// </summary>
        public void UpdateExecutors()
        {
            if (_event == null) return;
            // Persons must have distinct ids, since ToDictionary rejects duplicate keys.
            var persons = ResponsiblePersonsService.Default.Persons.ToDictionary(p => p.Id, p => p);
            // Executors still present are replaced by fresh conversions of the current person
            // data, so edited details are picked up, while absent ones are dropped.
            _event.Executors = _event.Executors.Where(e => persons.ContainsKey(e.Id))
                .Select(e => CustomPrecautionsXmlConvertor.GetResponsiblePersonFromModel(persons[e.Id])).ToList();
            // A responsible person who is no longer in the list is kept unchanged rather than
            // cleared.
            if (_event.ResponsiblePerson != null && persons.TryGetValue(_event.ResponsiblePerson.Id, out var person))
                _event.ResponsiblePerson = CustomPrecautionsXmlConvertor.GetResponsiblePersonFromModel(person);
            RaisePropertyChanged(nameof(SelectedExecutors));
            RaisePropertyChanged(nameof(SelectedResponsiblePerson));
        }

        /// <summary>
        /// Перечитывает датчик мероприятия из списка датчиков; удалённый из списка датчик снимается.
        /// </summary>
        public void UpdateConfirmationsList()
        {
            if (_event?.Sensor == null) return;
            var template = SensorsService.Default.SensorsTemplates.FirstOrDefault(s => s.Id == _event.Sensor.Id);
            // A sensor still found among the templates is replaced by a copy of that template's
            // data; if its id is gone, the sensor becomes null.
            _event.Sensor = template?.Data.Copy();
            RaisePropertyChanged(nameof(Sensor));
        }

        private void CreateNewItem()
        {
            // The pending blank-row number carries over into the new model, and listeners are
            // notified before the caller applies its edit.
            _event = new EventsModel { Number = _number };
            NewItemWasCreated?.Invoke(this, EventArgs.Empty);
        }
    }
}
