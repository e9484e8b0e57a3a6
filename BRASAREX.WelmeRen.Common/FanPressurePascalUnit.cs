/*
 * Describes the pascal unit of fan pressure for the standard unit system. It hands both directions
 * to the shared Conversions helpers instead of holding a factor itself. The decapascal unit builds
 * on the same calls and scales the result by ten.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Паскаль
    /// </summary>
    public class FanPressurePascalUnit : IPhysicalQuantityUnit
    {
        public readonly static Guid IdValue = new Guid("d65d6841-6cf0-46ca-b622-6cf3cf1cd1e4");
        public Guid Id => IdValue;

        public Guid QuantityId => FanPressureQuantity.IdValue;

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
            get => new PhysicalQuantityUnitFormatting()
            {
                DigitsAfterCommaForDisplay = 0,
                DigitsAfterCommaForStorage = 1,
                GroupDigits = true
            };
        }

        /// <summary>
        /// The internal value is the one the millimetre-of-water-column unit shows unchanged.
        /// </summary>
        public double DisplayValue(double internalValue)
        {
            return Conversions.FromMmWaterColumnToPascal(internalValue);
        }

        /// <summary>
        /// A round trip only returns the starting value while the two Conversions methods stay
        /// inverses of each other, so a change to one must be matched in the other.
        /// </summary>
        public double InternalValue(double displayValue)
        {
            return Conversions.FromPascalToMmWaterColumn(displayValue);
        }
    }
}
