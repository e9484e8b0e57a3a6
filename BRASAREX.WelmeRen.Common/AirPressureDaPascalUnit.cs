/*
 * Shows air pressure in decapascals in two unit systems. It reuses the pascal conversion and then
 * shifts by a factor of ten, so its results track the pascal unit exactly.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    public class AirPressureDaPascalUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("3afe9dad-497f-4937-b2a8-eb4946dcad71");

        public Guid Id => IdValue;

        public Guid QuantityId => AirPressureQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Dekapascal" : "Декапаскаль";
        public string UnitStr => IoC.LanguageIsEnglish ? "daPa" : "даПа";

        public double PriorityIndex => 0.8;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                // Both systems are yielded lazily in this order each time the sequence is
                // enumerated.
                yield return PostSovietUnionSystemOfUnits.IdValue;
                yield return StandardSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get
            {
                return new PhysicalQuantityUnitFormatting
                {
                    DigitsAfterCommaForDisplay = 1,
                    DigitsAfterCommaForStorage = 3,
                    GroupDigits = true
                };
            }
        }

        public double DisplayValue(double internalValue)
        {
            // Converts the stored value to pascals, then divides by ten, so 500 Pa is shown as 50
            // daPa.
            return Conversions.FromMmWaterColumnToPascal(internalValue) / 10;
        }
        public double InternalValue(double displayValue)
        {
            return Conversions.FromPascalToMmWaterColumn(displayValue) * 10;
        }
    }
}
