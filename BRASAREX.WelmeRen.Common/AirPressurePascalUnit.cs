/*
 * Shows air pressure in pascals for the standard system, converting through the Conversions
 * helpers between millimetres of water column and pascals.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    public class AirPressurePascalUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("36699b2f-93f6-48a0-aa36-6165acb73905");

        public Guid Id => IdValue;

        public Guid QuantityId => AirPressureQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Pascal" : "Паскаль";
        public string UnitStr => IoC.LanguageIsEnglish ? "Pa" : "Па";

        public double PriorityIndex => 1;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return StandardSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get
            {
                return new PhysicalQuantityUnitFormatting
                {
                    DigitsAfterCommaForDisplay = 0,
                    DigitsAfterCommaForStorage = 2,
                    GroupDigits = true
                };
            }
        }

        public double DisplayValue(double internalValue)
        {
            // The decapascal unit calls this same helper and divides by ten, so a change here
            // shifts both units.
            return Conversions.FromMmWaterColumnToPascal(internalValue);
        }
        public double InternalValue(double displayValue)
        {
            // A round trip returns the starting value only as far as the two helpers invert each
            // other.
            return Conversions.FromPascalToMmWaterColumn(displayValue);
        }
    }
}
