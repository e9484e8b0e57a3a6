/*
 * Declares thousands of rubles per year as a unit of the operating-costs quantity. It divides the
 * stored rubles-per-year value by 1000 for display and multiplies entered values back by 1000.
 */
using System;
using System.Collections.Generic;

using BRASAREX.WelmeRen.Common;
using BRASAREX.SchemeCheckup;

namespace BRASAREX.SchemaEditor
{
    internal class RibItemOperatingCostsThRubPerYearUnit : IPhysicalQuantityUnit
    {
        public Guid Id => IdValue;

        public Guid QuantityId => RibItemOperatingCostsQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Thousands of rubles per year" : "Тысяч рублей на год";

        public string UnitStr => IoC.LanguageIsEnglish ? "th.rub/year" : "тыс.руб/год";

        /// <summary>
        /// PriorityIndex is 0 here against 1 on the rubles-per-year unit.
        /// </summary>
        public double PriorityIndex => 0;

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
                return new PhysicalQuantityUnitFormatting
                {
                    DigitsAfterCommaForDisplay = 0,
                    DigitsAfterCommaForStorage = 2,
                    GroupDigits = true
                };
            }
        }

        /// <summary>
        /// For example, a stored 120,000 rub/year displays as 120. Display rounding to no decimals
        /// hides fractions such as 120.5.
        /// </summary>
        public double DisplayValue(double internalValue)
        {
            return internalValue / 1000;
        }

        /// <summary>
        /// Inverse of DisplayValue: an entered 120 is stored as 120,000 rubles per year.
        /// </summary>
        public double InternalValue(double displayValue)
        {
            return displayValue * 1000;
        }

        public static readonly Guid IdValue = new Guid("94e2937a-9de5-4bf2-a094-3d7dde6f16de");
    }
}
