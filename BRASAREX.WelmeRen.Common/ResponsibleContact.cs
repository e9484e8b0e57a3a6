/*
 * A contact record whose Id is created on first read and whose Organization and Phone read as a
 * dash when unset. Copy duplicates all three, keeping the Id.
 */
using System;

namespace BRASAREX.WelmeRen.Common
{
    public class ResponsibleContact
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

        private string _organization;
        public string Organization
        {
            // Reading a null value stores the dash, so after being set to null the next read gives
            // the dash again.
            get => _organization ?? (_organization = "-");
            set => _organization = value;
        }

        private string _phone;
        public string Phone
        {
            get => _phone ?? (_phone = "-"); 
            set => _phone = value;
        }

        public ResponsibleContact Copy()
        {
            // Copy reads through the getters, so an unset Id is created on the original and shared
            // with the copy, and unset texts are written into the copy as dashes.
            return new ResponsibleContact
            {
                Id = Id, Organization = Organization, Phone = Phone
            };
        }
    }
}
