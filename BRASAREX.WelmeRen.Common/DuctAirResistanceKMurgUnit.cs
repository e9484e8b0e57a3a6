/*
 * Presents duct air resistance in kilomurgs for the post-Soviet system. The name, label,
 * formatting and identity conversion match the airway kilomurg unit, but it has its own Id and a
 * separate quantity.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    public class DuctAirResistanceKMurgUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("d930081c-6079-4fc0-91eb-de6a94ba44be");

        public Guid Id => IdValue;

        public Guid QuantityId => DuctAirResistanceQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Kilomurg" : "Киломюрг";
        /// <summary>
        /// Returns an empty string while IoC.Language is null.
        /// </summary>
        public string UnitStr => IoC.Language == null ? "" : (IoC.LanguageIsEnglish ? "kMurg" : "кМюрг");

        public double PriorityIndex => 1;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                // Only the post-Soviet system lists it, as with the airway kilomurg unit.
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get
            {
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
            // Stored duct resistance is in kilomurgs, and no rounding is added in either
            // direction.
            return internalValue;
        }
        public double InternalValue(double displayValue)
        {
            return displayValue;
        }
    }
}
