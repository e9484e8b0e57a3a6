/*
 * Defines US gallons per minute as an imperial water flow unit. It follows the same steps as the
 * UK gallon unit but uses a factor of 3.78533 liters per gallon: cubic meters per second become
 * liters, then gallons, then a per-minute rate. InternalValue applies the inverse steps in reverse
 * order.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeCalculation
{
    internal class WaterFlowUsGallonPerMinuteUnit : IPhysicalQuantityUnit
    {
        public Guid Id => IdValue;
        public Guid QuantityId => WaterFlowQuantity.IdValue;
        public string DisplayName => IoC.LanguageIsEnglish ? "US gallons per minute" : "Американский галлон в минуту";
        public string UnitStr => IoC.LanguageIsEnglish ? "gpm" : "гал/мин";
        /// <summary>
        /// A value of 2 places this unit after the UK gallon (1) and cubic feet (0) units in the
        /// imperial system.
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
            // Example: 0.001 m3/s times 1000 gives 1 l/s. Dividing by 3.78533 and multiplying by
            // 60 gives about 15.85 gpm.
            return internalValue * 1000.0 / 3.78533 * 60.0;
        }

        public double InternalValue(double displayValue)
        {
            // Reverse trace: 15.85 divided by 1000, times 3.78533, divided by 60 gives back about
            // 0.001 m3/s.
            return displayValue / 1000.0 * 3.78533 / 60.0;
        }

        public static readonly Guid IdValue = new Guid("fd39cb5c-80d6-48db-a58e-be2474c011b8");
    }
}
