/*
 * Declares rubles per year as a unit of the operating-costs quantity. It stores values unscaled
 * and is offered in both systems of units.
 */
using System;
using System.Collections.Generic;

using BRASAREX.WelmeRen.Common;
using BRASAREX.SchemeCheckup;

namespace BRASAREX.SchemaEditor
{
    internal class RibItemOperatingCostsRubPerYearUnit : IPhysicalQuantityUnit
    {
        public Guid Id => IdValue;

        public Guid QuantityId => RibItemOperatingCostsQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Rubles per year" : "Рублей на год";

        public string UnitStr => IoC.LanguageIsEnglish ? "rub/year" : "руб/год";

        /// <summary>
        /// PriorityIndex is 1 here and 0 on the thousands-per-year unit of the same quantity.
        /// </summary>
        public double PriorityIndex => 1;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get
            {
                // Each read returns a new object that shows whole numbers, stores two decimals and
                // groups digits.
                return new PhysicalQuantityUnitFormatting
                {
                    DigitsAfterCommaForDisplay = 0,
                    DigitsAfterCommaForStorage = 2,
                    GroupDigits = true
                };
            }
        }

        /// <summary>
        /// Stored values are already rubles per year, so neither conversion changes the number.
        /// </summary>
        public double DisplayValue(double internalValue)
        {
            return internalValue;
        }

        public double InternalValue(double displayValue)
        {
            return displayValue;
        }

        public static readonly Guid IdValue = new Guid("d7c6c964-4afc-46a2-990a-07bda059c8b2");
    }
}
