/*
 * Pairs a rib identifier and a node position with an escapeway type flag value whose Main and
 * Reserve flags are tested independently.
 */
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.EmergencyPlan
{
    public class PositionEscapeWay
    {
        public Guid RibId { get; set; }

        public INode Position { get; set; }

        public EscapewayTypes Type { get; set; }

        public bool IsMain => Type.HasFlag(EscapewayTypes.Main);

        public bool IsReserve => Type.HasFlag(EscapewayTypes.Reserve);
    }
}
