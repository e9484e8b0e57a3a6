/*
 * Presents post-Soviet air resistance in kilomurgs. Display and stored values are equal, so stored
 * resistance is in kilomurgs.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    public class AirResistanceKMurgUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("069cf720-2bc7-4a1d-b537-3f86892a4d8d");

        public Guid Id => IdValue;

        public Guid QuantityId => AirResistanceQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Kilomurg" : "Киломюрг";
        /// <summary>
        /// Returns an empty string while IoC.Language is null. LanguageIsEnglish is checked only
        /// once a language is set.
        /// </summary>
        public string UnitStr => IoC.Language == null ? "" : (IoC.LanguageIsEnglish ? "kMurg" : "кМюрг");

        public double PriorityIndex => 1;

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
                // DigitsAfterCommaForStorage is left at its default. Display allows six digits,
                // with LargeValue 1 and EqualToZeroValue 1e-6.
                return new PhysicalQuantityUnitFormatting
                {
                    DigitsAfterCommaForDisplay = 6,
                    MaxNonZeroDigitsAfterComma = 2,
                    RoundLargeValuesToInteger = true,

                    LargeValue = 1,
                    EqualToZeroValue = 1e-6
                };
            }
        }

        public double DisplayValue(double internalValue)
        {
            // Identity in both directions. The Atkinson unit converts against this same stored
            // scale.
            return internalValue;
        }
        public double InternalValue(double displayValue)
        {
            return displayValue;
        }
    }
}
