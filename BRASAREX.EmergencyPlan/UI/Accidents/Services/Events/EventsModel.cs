/*
 * Wraps one PrecautionsData instance and maps its fields to editor-friendly properties. The number
 * is stored as an int and presented as a string. Contacts, responsible persons and executors are
 * copied on assignment, and the sensor list is reduced to a single optional entry. The constructor
 * starts with Accept set to true, no contact, no person, no sensor and no executors. Data returns
 * the same wrapped object, so changes made through it and through the properties are shared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;
// ReSharper disable CollectionNeverUpdated.Local
// ReSharper disable MemberCanBePrivate.Global

namespace BRASAREX.EmergencyPlan.UI.Accidents.Services.Events
{
    using Sensors = BRASAREX.WelmeRen.Common.Sensors;

    public class EventsModel
    {
		private readonly PrecautionsData _data = new PrecautionsData();

		public EventsModel()
		{
            Accept = true;
			Contact = null;
			ResponsiblePerson = null;
			Sensor = null;
            Executors = new List<ResponsiblePerson>();
        }

		public Guid Id
        {
            get => _data.Id;
            set => _data.Id = value;
        }

        public string Number
        {
            // An unset number reads as "". The setter stores null for any text that does not
            // parse: "7" reads back as "7", while "7a" or "" read back as "".
            get => _data.PrecautionNumber?.ToString() ?? "";
            set => _data.PrecautionNumber = int.TryParse(value, out int num) ? (int?)num : null;
        }

        public string Comment
        {
            get => _data.PrecautionComment;
            set => _data.PrecautionComment = value;
        }

        public bool Accept
        {
            get => _data.PrecautionAccept;
            set => _data.PrecautionAccept = value;
        }

        public ResponsibleContact Contact
        {
            get => _data.Contact;
            set
            {
	            // The copy means later edits to the caller's object do not reach the stored data.
	            // The getter returns the stored copy itself.
	            _data.Contact = value?.Copy();
            }
        }

        public ResponsiblePerson ResponsiblePerson
        {
            get => _data.ResponsiblePerson;
            set
            {
	            _data.ResponsiblePerson = value?.Copy();
            }
        }

        public List<ResponsiblePerson> Executors
        {
            get => _data.Executors;
            set
            {
                // The setter builds a new list of copies, but the getter hands out the live list,
                // so items added through the getter are not copied. A null value makes the foreach
                // throw.
                _data.Executors = new List<ResponsiblePerson>();
                foreach (var executor in value)
                {
	                _data.Executors.Add(executor.Copy());
	            }
            }
        }

        public Sensors Sensor
        {
            // Reads the first sensor, or null when the list is empty.
            get => _data.Sensors.Any() ? _data.Sensors?.First() : null;
            set
            {
                // Assigning replaces the whole list with at most one sensor. Unlike the other
                // setters, the sensor itself is stored without copying.
                _data.Sensors = new List<Sensors>();

                if (value != null)
	            {
                    _data.Sensors.Add(value);
	            }
            }
        }

		/// <summary>
		/// Returns the wrapped object, not a copy.
		/// </summary>
		public PrecautionsData Data => _data;
    }
}
