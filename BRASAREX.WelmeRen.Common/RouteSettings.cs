/*
 * A route record with an Id created on first read, plus route and rescue-party texts. Clone copies
 * all three, so the copy shares the Id, and Copy exposes Clone through ICopiedData.
 */
using System;

namespace BRASAREX.WelmeRen.Common
{
    public class RouteSettings : ICopiedData
    {
        private Guid? _id;
        public Guid Id
        {
            get
            {
                // The first read of an unset Id creates a Guid and stores it, so the value stays
                // the same from then on.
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
        public string Route { get; set; }
        public string RescueParty { get; set; }

        public RouteSettings Clone()
        {
            return new RouteSettings {Id = Id, Route = Route, RescueParty = RescueParty};
        }

        public ICopiedData Copy()
        {
            return Clone();
        }
    }
}
