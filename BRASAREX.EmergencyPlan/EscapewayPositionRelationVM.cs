/*
 * Wraps one escapeway link between a position and a rib as a list item, remembering whether it was
 * listed as a main or a reserve escapeway so that deleting it removes the escapeway of that type.
 */
namespace BRASAREX.EmergencyPlan
{
    using System;
    using BRASAREX.WelmeRen.Common;

    public class EscapewayPositionRelationVM: RibPositionRelationVM
    {
        public PositionEscapeWay Link { get; private set; }

        public EscapewayPositionRelationVM(Modes currentMode, IRib rib, INode position, PositionEscapeWay link, bool isReserve)
            : base(currentMode, rib, position)
        {
            if (link == null)
                throw new ArgumentNullException("link");
            Link = link;
            ReserveEscapeways = isReserve;
        }

        public bool ReserveEscapeways { get; private set; }

        protected override void DeleteLinkInternal()
        {
            // The flag fixed at construction picks the type, so a reserve item never removes the
            // main escapeway of the same position and rib.
            var escapewayType = ReserveEscapeways ? EscapewayTypes.Reserve : EscapewayTypes.Main;
            new RemoveEscapewayCommand(Link.Position, Link.RibId, escapewayType).Execute().Register();
        }

        public override string LinkDisplayName
        {
            get
            {
                return "";
            }
        }
    }
}
