/*
 * Defines cubic feet per minute as an imperial water flow unit. The conversions treat the internal
 * value as cubic meters per second: the volume goes through the shared Conversions helpers and the
 * time part is scaled by 60. The two methods are inverses, so a value converted for display and
 * back returns to its start.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeCalculation
{
    internal class WaterFlowFt3PerMinuteUnit : IPhysicalQuantityUnit
    {
        public Guid Id => IdValue;
        public Guid QuantityId => WaterFlowQuantity.IdValue;
        public string DisplayName => IoC.LanguageIsEnglish ? "Cubic feet per minute" : "Фут кубический в минуту";
        public string UnitStr => IoC.LanguageIsEnglish ? "cfpm" : "фт3/мин";
        /// <summary>
        /// Set to 0 here, while the UK and US gallon units in the same imperial system use 1 and 2.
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
                // A new object is built on each read, with one display digit and three stored
                // digits.
                return new PhysicalQuantityUnitFormatting()
                {
                    DigitsAfterCommaForDisplay = 1,
                    DigitsAfterCommaForStorage = 3,
                    GroupDigits = true,
                };
            }
        }

        public double DisplayValue(double internalValue)
        {
            // The volume is converted to cubic feet first, then multiplied by 60 to turn a
            // per-second rate into a per-minute rate.
            return Conversions.FromM3ToFt3(internalValue) * 60.0;
        }

        public double InternalValue(double displayValue)
        {
            // This reverses DisplayValue: the volume goes back to cubic meters, then dividing by
            // 60 returns a per-minute rate to per second.
            return Conversions.FromFt3ToM3(displayValue) / 60.0;
        }

        public static readonly Guid IdValue = new Guid("5175cc1e-dc2a-42e3-808a-f15746c442d4");
    }
}
