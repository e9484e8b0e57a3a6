/*
 * Describes one band of a color legend: its color, optional lower and upper bounds, a unit and a
 * decimal count, and turns the lower bound into the band's label text.
 */
using System;
using System.Windows.Media;
using System.Globalization;

namespace BRASAREX.WelmeRen.Common
{
    public class ColorIndication
    {
        private int _digitsAfterComma;

        public ColorIndication()
        {
            UnitOfMeasure = "";
            DigitsAfterComma = 2;
        }

        public Color Color
        {
            get; set;
        }

        public double? MinBoundaryValue
        {
            get; set;
        }

        public double? MaxBoundaryValue
        {
            get; set;
        }

        public string UnitOfMeasure
        {
            get; set;
        }

        public int DigitsAfterComma
        {
            get { return _digitsAfterComma; }
            // Negative values are ignored, so the previous count stays; the constructor starts it
            // at 2.
            set
            {
                if (value < 0)
                    return;
                _digitsAfterComma = value;
            }
        }

        public string DisplayValue
        {
            get
            {
                if (MinBoundaryValue == null)
                    return String.Empty;
                // Only the lower bound is shown, rounded and written in the invariant culture,
                // e.g. 3.14159 with 2 digits and unit "m" gives "3.14 m".
                var value = Math.Round(MinBoundaryValue.Value, DigitsAfterComma).ToString(CultureInfo.InvariantCulture);
                return value + " " + UnitOfMeasure;
            }
        }

        public string Description
        {
            get;
            set;
        }
    }
}
