/*
 * Wraps one rescue route link between a position and a rib as a list item; deleting it removes the
 * route for that position, rib and rescue party, and its shown name is that party's name.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    public class RescueRoutePositionRelationVM: RibPositionRelationVM
    {
        public PositionRescueRoute Link { get; private set; }

        public RescueRoutePositionRelationVM(Modes currentMode, IRib rib, INode position, PositionRescueRoute link)
            : base(currentMode, rib, position)
        {
            if (link == null)
                throw new ArgumentNullException("link");
            Link = link;
        }

        protected override void DeleteLinkInternal()
        {
            new RemoveRescueRouteCommand(Link.Position, Link.RibId, Link.RescuePartyId).Execute().Register();
        }

        public override string LinkDisplayName
        {
            get
            {
                // Gives an empty string when no party is found for the id or the party's name is
                // null.
                return RescuePartyService.Default.RescueParty(Link.RescuePartyId)?.DisplayName ?? "";
            }
        }
    }
}
