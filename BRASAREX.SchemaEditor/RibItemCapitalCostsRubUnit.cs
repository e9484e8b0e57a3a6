/*
 * Declares rubles as a unit of the capital-costs quantity. It is available in both systems of
 * units and uses the same scale as the stored value.
 */
using System;
using System.Collections.Generic;

using BRASAREX.WelmeRen.Common;
using BRASAREX.SchemeCheckup;

namespace BRASAREX.SchemaEditor
{
    internal class RibItemCapitalCostsRubUnit : IPhysicalQuantityUnit
    {
        public Guid Id => IdValue;

        public Guid QuantityId => RibItemCapitalCostsQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Rubles" : "Рублей";

        public string UnitStr => IoC.LanguageIsEnglish ? "rub" : "руб";

        /// <summary>
        /// PriorityIndex is 1 here and 0 on the thousands-of-rubles unit of the same quantity.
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
                // A new formatting object is returned on every read. It displays no decimals,
                // stores two decimals and groups digits.
                return new PhysicalQuantityUnitFormatting
                {
                    DigitsAfterCommaForDisplay = 0,
                    DigitsAfterCommaForStorage = 2,
                    GroupDigits = true
                };
            }
        }

        /// <summary>
        /// The internal value is already in rubles, so both conversions return their input
        /// unchanged.
        /// </summary>
        public double DisplayValue(double internalValue)
        {
            return internalValue;
        }

        public double InternalValue(double displayValue)
        {
            return displayValue;
        }

        /// <summary>
        /// Id returns this fixed value, so it must stay unique among units.
        /// </summary>
        public static readonly Guid IdValue = new Guid("9b33d612-10d6-4dd4-8835-7c326f760052");
    }
}
