using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Links a rib to a position node and records whether it takes the position's color.
    /// </summary>
    public class PositionRib
    {
        public INode Position { get; set; }

        public Guid RibId { get; set; }

        public bool HasPositionColor { get; set; }
    }
}
