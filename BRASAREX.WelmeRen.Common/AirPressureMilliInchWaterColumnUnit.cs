/*
 * Shows air pressure in mils (thousandths of an inch) of water column for the Imperial system,
 * using a single fixed factor.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    public class AirPressureMilliInchWaterColumnUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("6be77d1e-7c19-4c8b-82e4-d32257a4d298");

        public Guid Id => IdValue;

        public Guid QuantityId => AirPressureQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Mil of water column" : "Мил водного столба";
        public string UnitStr => "mil WC";

        public double PriorityIndex => 2;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get
            {
                // No digits after the comma are displayed, yet two are kept for storage.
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
            // A mil is 0.0254 mm, so a stored 0.254 mm of water shows as 10 mil. This is the inch
            // unit's divisor without its factor of 1000.
            return internalValue / 0.0254;
        }
        public double InternalValue(double displayValue)
        {
            return displayValue * 0.0254;
        }
    }
}
