/*
 * Describes the inch-of-water-column unit of fan pressure for the imperial unit system. It
 * converts directly from the internal millimetre value without the Conversions helpers, and its
 * UnitStr is the same in both languages.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Дюйм водного столба
    /// </summary>
    public class FanPressureInchWaterColumnUnit : IPhysicalQuantityUnit
    {
        public readonly static Guid IdValue = new Guid("a0b13c81-c357-4a3b-8ebd-183fdbf0a3a3");
        public Guid Id => IdValue;

        public Guid QuantityId => FanPressureQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Inch of water column" : "Дюйм водного столба";

        public string UnitStr => "in WC";

        /// <summary>
        /// Priority is 2 here, and the other fan pressure units use 0 or 1.
        /// </summary>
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
            get => new PhysicalQuantityUnitFormatting()
            {
                DigitsAfterCommaForDisplay = 2,
                DigitsAfterCommaForStorage = 4,
                GroupDigits = true
            };
        }

        /// <summary>
        /// Dividing by 0.0254 and then by 1000 divides by 25.4 overall, so internal 254 shows as
        /// 10.
        /// </summary>
        public double DisplayValue(double internalValue)
        {
            return (internalValue / 0.0254) / 1000;
        }

        /// <summary>
        /// Reverses DisplayValue: 10 multiplied by 0.0254 and then by 1000 gives back 254.
        /// </summary>
        public double InternalValue(double displayValue)
        {
            return (displayValue * 0.0254) * 1000;
        }
    }
}
