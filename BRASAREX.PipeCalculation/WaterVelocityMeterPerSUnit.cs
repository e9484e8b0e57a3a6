/*
 * Defines meters per second as the water velocity unit for the standard and post-Soviet systems.
 * This is the same scale as the internal value, so the display and internal numbers are identical
 * and both conversions return their input. Each read of DefaultFormatting gives a new object that
 * shows one digit after the comma and stores two.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeCalculation
{
    internal class WaterVelocityMeterPerSUnit : IPhysicalQuantityUnit
    {
        public Guid Id => IdValue;
        public Guid QuantityId => WaterVelocityQuantity.IdValue;
        public string DisplayName => IoC.LanguageIsEnglish ? "Meters per second" : "Метр в секунду";
        public string UnitStr => IoC.LanguageIsEnglish ? "m/s" : "м/с";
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
                return new PhysicalQuantityUnitFormatting()
                {
                    DigitsAfterCommaForDisplay = 1,
                    DigitsAfterCommaForStorage = 2,
                    GroupDigits = true,
                };
            }
        }

        public double DisplayValue(double internalValue)
        {
            // Identity: an internal 1.5 is displayed as 1.5 m/s, with no rounding or scaling here.
            return internalValue;
        }

        public double InternalValue(double displayValue)
        {
            return displayValue;
        }

        public static readonly Guid IdValue = new Guid("22ac9794-161a-4000-b4b1-f14a65b939ec");
    }
}
