using System;
using BRASAREX.Enums;
using BRASAREX.WelmeRen.Common;


namespace BRASAREX
{
    /// <summary>
    /// Wall of seal
    /// </summary>
    class ExcelSealWall
    {
        public ExcelSealWall()
        {
            // SealWalls replaces this random Id with the stored one.
            Id = Guid.NewGuid();
        }

        public Guid Id { get; set; }

        private string _displayName = "";
        // The same values as in ExcelSealWallTemplate
        public string DisplayName
        {
            get { return _displayName ?? ""; }
            set
            {
                // A null value is ignored and the current name is kept.
                if (value == null) { return; }

                // Removes '#' and ';', which separate items and fields in the stored wall list, so
                // a name cannot split a record. '^' and '*' are replaced as well.
                _displayName = value.Replace('#', ' ').Replace(';', ' ').Replace('^', ' ').Replace('*', ' ').Trim();
            }
        }

        // The same values as in ExcelSealWallTemplate
        public ExcelSealWallTypes WallType { get; set; }

        // The same values as in ExcelSealWallTemplate
        private double _deltaP = Conversions.FromPascalToMmWaterColumn(50.0);
        public double DeltaP
        {
            get { return _deltaP; }
            set
            {
                // Non-positive values are ignored and the previous value is kept.
                if (value <= 0.0) { return; }

                _deltaP = value;
            }
        }

        // The same values as in ExcelSealWallTemplate
        private double _q = 1.0;
        public double Q
        {
            get { return _q; }
            set
            {
                // Non-positive values are ignored, which keeps the Q² divisor in the airlock
                // formula above zero.
                if (value <= 0.0) { return; }

                _q = value;
            }
        }

        public ExcelSealWallSurfaces Surface { get; set; }
    }
}
