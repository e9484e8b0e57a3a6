/*
 * Defines UK gallons per minute as an imperial water flow unit. The internal value in cubic meters
 * per second is turned into liters, then into UK gallons at 4.54609 liters each, and then into a
 * per-minute rate. InternalValue applies the same three factors in reverse, so the two methods
 * undo each other.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeCalculation
{
    internal class WaterFlowUkGallonPerMinuteUnit : IPhysicalQuantityUnit
    {
        public Guid Id => IdValue;
        public Guid QuantityId => WaterFlowQuantity.IdValue;
        public string DisplayName => IoC.LanguageIsEnglish ? "UK gallons per minute" : "Английский галлон в минуту";
        /// <summary>
        /// Its abbreviation "gpm" is the same as the one used by the US gallon unit, so only
        /// DisplayName tells the two apart.
        /// </summary>
        public string UnitStr => IoC.LanguageIsEnglish ? "gpm" : "гал/мин";
        public double PriorityIndex => 1;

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
                return new PhysicalQuantityUnitFormatting()
                {
                    DigitsAfterCommaForDisplay = 0,
                    DigitsAfterCommaForStorage = 2,
                    GroupDigits = true,
                };
            }
        }

        public double DisplayValue(double internalValue)
        {
            // Example: 0.001 m3/s times 1000 gives 1 l/s. Dividing by 4.54609 gives about 0.21997
            // gallons per second, and times 60 gives about 13.198 gpm.
            return internalValue * 1000.0 / 4.54609 * 60.0;
        }

        public double InternalValue(double displayValue)
        {
            // Reverse trace: 13.198 divided by 1000, times 4.54609, divided by 60 gives back about
            // 0.001 m3/s.
            return displayValue / 1000.0 * 4.54609 / 60.0;
        }

        public static readonly Guid IdValue = new Guid("b183572e-9b29-43da-8bf5-c04b335e5d09");
    }
}
