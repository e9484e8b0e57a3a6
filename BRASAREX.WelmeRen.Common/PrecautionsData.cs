/*
 * A precaution record with an Id created on first read, a number, a comment, an acceptance flag, a
 * contact, a responsible person, executors and sensors. Clone makes a deep copy that keeps the
 * same Id, and Copy exposes it through ICopiedData.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX.WelmeRen.Common
{
    public class PrecautionsData : ICopiedData
    {
        private Guid? _id;
        public Guid Id
        {
            get
            {
                // The first read of an unset Id creates a Guid and stores it, so later reads
                // return the same value.
                if (!_id.HasValue)
                {
                    Guid id = Guid.NewGuid();
                    _id = id;
                    return id;
                }

                return _id.GetValueOrDefault();
            }
            set => _id = value;
        }

        public int? PrecautionNumber { get; set; }
        public string PrecautionComment { get; set; }
        public bool PrecautionAccept { get; set; }
        public ResponsibleContact Contact { get; set; }
        public ResponsiblePerson ResponsiblePerson { get; set; }
        public List<ResponsiblePerson> Executors { get; set; }
        public List<Sensors> Sensors { get; set; }
        
        /// <summary>
        /// Contact and ResponsiblePerson are copied through their own Copy methods, and null stays
        /// null; the copy's Executors and Sensors are always non-null lists.
        /// </summary>
        public PrecautionsData Clone()
        {
            PrecautionsData result = new PrecautionsData
            {
                Id = Id, PrecautionNumber = PrecautionNumber, PrecautionComment = PrecautionComment, 
                PrecautionAccept = PrecautionAccept,  Contact = Contact?.Copy(), 
                ResponsiblePerson = ResponsiblePerson?.Copy(), Executors = new List<ResponsiblePerson>(), 
                Sensors = new List<Sensors>()
            };
            // Null executors and sensors are left out of the copy, and a null list copies as empty.
            foreach (ResponsiblePerson person in (Executors ?? Enumerable.Empty<ResponsiblePerson>()).Where(person => person != null))
            {
                result.Executors.Add(person.Copy());
            }
            foreach (Sensors sensor in (Sensors ?? Enumerable.Empty<Sensors>()).Where(sensor => sensor != null))
            {
                result.Sensors.Add(sensor.Copy());
            }
            return result;
        }

        public ICopiedData Copy()
        {
            return Clone();
        }
    }
}
