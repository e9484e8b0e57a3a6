/*
 * Describes the decapascal unit of fan pressure for the standard unit system. The internal
 * pressure is the value the millimetre-of-water-column unit shows unchanged. This unit goes
 * through the shared Conversions helpers to pascals and then scales by ten.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Декапаскаль
    /// </summary>
    public class FanPressureDaPascalUnit : IPhysicalQuantityUnit
    {
        public readonly static Guid IdValue = new Guid("078465d0-2771-4b73-8073-8f025d83041c");
        public Guid Id => IdValue;

        public Guid QuantityId => FanPressureQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Decapascal" : "Декапаскаль";

        public string UnitStr => IoC.LanguageIsEnglish ? "daPa" : "даПа";

        public double PriorityIndex => 0;
        
        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return StandardSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get => new PhysicalQuantityUnitFormatting()
            {
                DigitsAfterCommaForDisplay = 1,
                DigitsAfterCommaForStorage = 2,
                GroupDigits = true
            };
        }

        /// <summary>
        /// Converts the internal value to pascals through Conversions and then divides by 10, so
        /// the result is one tenth of what the pascal unit shows for the same internal value.
        /// </summary>
        public double DisplayValue(double internalValue)
        {
            return Conversions.FromMmWaterColumnToPascal(internalValue) / 10;
        }

        /// <summary>
        /// Multiplying by 10 after the pascal conversion reverses the division in DisplayValue.
        /// </summary>
        public double InternalValue(double displayValue)
        {
            return Conversions.FromPascalToMmWaterColumn(displayValue) * 10;
        }
    }
}
