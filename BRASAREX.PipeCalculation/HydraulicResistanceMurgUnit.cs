/*
 * Describes the murg unit of hydraulic resistance for the post-Soviet system, linked to
 * PipeHydraulicRQuantity. It scales by 1000 in the opposite direction from the megamurg unit.
 * DisplayValue multiplies the internal value and InternalValue divides the display value, which
 * keeps the two methods inverse.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.PipeCalculation
{
    public class HydraulicResistanceMurgUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("933ff17a-02f8-481d-82c8-c2c78b35a2ac");
        public Guid Id => IdValue;

        public Guid QuantityId => PipeHydraulicRQuantity.IdValue;

        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish == false) return "Мюрг";
                else return "Murg";
            }
        }

        public string UnitStr
        {
            get
            {
                // Unlike the kilomurg and megamurg units, this has no null-language check, so
                // LanguageIsEnglish alone picks the abbreviation.
                if (IoC.LanguageIsEnglish == false) return "мюрг";
                else return "Murg";
            }
        }

        public double PriorityIndex => 0.9;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get
            {
                // Allows one nonzero digit after the comma, one fewer than the other murg units.
                // EqualToZeroValue is 0.001 here, where the kilo and mega units use 0.000001.
                return new PhysicalQuantityUnitFormatting()
                {
                    DigitsAfterCommaForDisplay = 2,
                    MaxNonZeroDigitsAfterComma = 1,
                    RoundLargeValuesToInteger = true,
                    LargeValue = 1,
                    EqualToZeroValue = 0.001,
                    GroupDigits = true,
                };
            }
        }

        /// <summary>
        /// Example: internal 0.0025 displays as 2.5 murg, and InternalValue(2.5) divides by 1000 to
        /// return 0.0025.
        /// </summary>
        public double DisplayValue(double internalValue)
        {
            //Перевод в мюрг (kg / s / m / l)
            return internalValue * 1000;
        }

        public double InternalValue(double displayValue)
        {
            //Перевод в Мюрг (mf * hg)
            return displayValue / 1000;
        }
    }
}
