/*
 * Defines cubic meters per hour as a water flow unit in the standard and post-Soviet systems. The
 * volume stays in cubic meters, and the internal per-second value is scaled by 3600 seconds per
 * hour. Its PriorityIndex of 2 is higher than the 1 of the liters-per-second unit, which is
 * offered in the same two systems.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeCalculation
{
    internal class WaterFlowM3PerHourUnit : IPhysicalQuantityUnit
    {
        public Guid Id => IdValue;
        public Guid QuantityId => WaterFlowQuantity.IdValue;
        public string DisplayName => IoC.LanguageIsEnglish ? "Cubic meters per hour" : "Метр кубический в час";
        public string UnitStr => IoC.LanguageIsEnglish ? "m3/h" : "м3/ч";
        public double PriorityIndex => 2;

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
                // A new object is built on each read: whole numbers are displayed, and two digits
                // after the comma are stored.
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
            // Example: an internal 0.0025 m3/s times 3600 gives 9 m3/h.
            return internalValue * 3600.0;
        }

        public double InternalValue(double displayValue)
        {
            // Dividing by 3600 undoes DisplayValue, so 9 m3/h is stored as 0.0025 m3/s.
            return displayValue / 3600.0;
        }

        public static readonly Guid IdValue = new Guid("1521d3a4-f6c0-48b6-9718-feed88ed22f6");
    }
}
