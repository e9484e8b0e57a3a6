/*
 * Describes kilogram per cubic meter as a liquid density unit, offered in the standard and
 * post-Soviet systems of units. The internal and display values are the same number, so both
 * conversion methods pass their input through unchanged.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.PipeCalculation.Units.Liquid
{
    public class LiquidDensityKgPerM3Unit : IPhysicalQuantityUnit
    {
        public Guid Id => IdValue;
        public Guid QuantityId => IdValue;
        public string DisplayName => IoC.LanguageIsEnglish ? "Kilogram per cubic meter" : "Килограмм на метр кубический";
        public string UnitStr => IoC.LanguageIsEnglish ? "kg/m3" : "кг/м3";
        public double PriorityIndex => 1;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// Each read builds a new formatting object, showing two digits after the comma and storing
        /// four.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get
            {
                return new PhysicalQuantityUnitFormatting
                {
                    DigitsAfterCommaForDisplay = 2,
                    DigitsAfterCommaForStorage = 4,
                    GroupDigits = true,
                };
            }
        }

        /// <summary>
        /// Identity conversion: an internal 998.2 is shown as 998.2, and InternalValue maps it
        /// straight back.
        /// </summary>
        public double DisplayValue(double internalValue)
        {
            return internalValue;
        }

        public double InternalValue(double displayValue)
        {
            return displayValue;
        }

        public static readonly Guid IdValue = new Guid("180ebb7f-1f8b-45e3-abbd-8e1f0c9525ca");
    }
}
