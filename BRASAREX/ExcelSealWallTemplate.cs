using System;
using BRASAREX.Enums;

namespace BRASAREX
{
    /// <summary>
    /// The wall of a seal
    /// </summary>
    class ExcelSealWallTemplate
    {
        public ExcelSealWallTemplate(string displayName, ExcelSealWallTypes wallType, double deltaP, double q)
        {
            // Unlike ExcelSealWall, which silently ignores bad values, invalid arguments throw
            // here.
            if (displayName == null) throw new ArgumentNullException("displayName");
            // DeltaP and q must both be greater than zero.
            if (deltaP <= 0.0) { throw new ArgumentOutOfRangeException("deltaP"); }
            if (q <= 0.0) { throw new ArgumentOutOfRangeException("q"); }

            DisplayName = displayName;
            WallType = wallType;
            DeltaP = deltaP;
            Q = q;
        }

        /// <summary>
        /// To show in a user interface
        /// </summary>
        public string DisplayName { get; private set; }

        public ExcelSealWallTypes WallType { get; private set; }

        /// <summary>
        /// Wall resistance coefficient
        /// </summary>
        public double DeltaP { get; private set; }

        /// <summary>
        /// Wall air leakage
        /// </summary>
        public double Q { get; private set; }
    }
}
