/*
 * Links a rib to a position node on one rescue party's route.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    public class PositionRescueRoute
    {
        public string RescuePartyId { get; set; }
        public Guid RibId { get; set; }
        public INode Position { get; set; }
    }
}
