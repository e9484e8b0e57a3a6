/*
 * A person record with an Id created on first read, a position that reads as a dash when unset, a
 * list of contacts, and a role and group that default to Executor and User. Copy makes a deep
 * copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX.WelmeRen.Common
{
    public class ResponsiblePerson
    {
        private Guid? _id;
        public Guid Id
        {
            get
            {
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

        private string _personPosition;
        public string PersonPosition
        {
            get => _personPosition ?? (_personPosition = "-");
            set => _personPosition = value;
        }
        /// <summary>
        /// Starts as an empty list but can be set; Copy enumerates it without a null check, so it
        /// must not be null.
        /// </summary>
        public List<ResponsibleContact> PersonContacts { get; set; } = new List<ResponsibleContact>();
        public ResponsiblePersonRoles PersonRole { get; set; } = ResponsiblePersonRoles.Executor;
        public ResponsiblePersonGroups PersonGroup { get; set; } = ResponsiblePersonGroups.User;

        public ResponsiblePerson Copy()
        {
            // Reading Id here gives an unset original an Id, and the copy shares it.
            ResponsiblePerson result = new ResponsiblePerson
            {
                Id = Id, PersonPosition = PersonPosition, PersonContacts = new List<ResponsibleContact>(), 
                PersonRole = PersonRole, PersonGroup = PersonGroup
            };
            // Null contacts are skipped, and the rest are copied through ResponsibleContact.Copy,
            // so the copies keep the contacts' Ids.
            foreach (ResponsibleContact contact in PersonContacts.Where(contact => contact != null))
            {
                result.PersonContacts.Add(contact.Copy());
            }
            return result;
        }
    }
}
