/*
 * Shows air quantity in cubic feet per second for the Imperial system. Only the volume is
 * converted, since the stored flow is already per second.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    public class AirQFt3PerSecondUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("09bb1912-784d-4d66-94b0-c808fff03fe2");

        public Guid Id => IdValue;

        public Guid QuantityId => AirQQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Cubic feet per second" : "Фут кубический в секунду";
        public string UnitStr => "cfps";

        /// <summary>
        /// Priority 0 is the lowest among the Imperial flow units here.
        /// </summary>
        public double PriorityIndex => 0;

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
                // Shown without decimals, with three kept for storage, one more than the cfpm unit
                // keeps.
                return new PhysicalQuantityUnitFormatting
                {
                    DigitsAfterCommaForDisplay = 0,
                    DigitsAfterCommaForStorage = 3,
                    GroupDigits = true
                };
            }
        }

        public double DisplayValue(double internalValue)
        {
            // Only the volume changes. The same stored value shown in cfpm is sixty times this
            // figure.
            return Conversions.FromM3ToFt3(internalValue);
        }
        public double InternalValue(double displayValue)
        {
            return Conversions.FromFt3ToM3(displayValue);
        }
    }
}
