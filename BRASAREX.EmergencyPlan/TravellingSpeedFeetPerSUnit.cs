/*
 * Describes the feet-per-second unit of the human travelling speed quantity for the imperial
 * system. Its conversions change only the length unit through Conversions, because the stored
 * value is already per second, as the identity mapping of the meter-per-second unit shows.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class TravellingSpeedFeetPerSUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("7c8851f6-88d7-49bc-91fa-3b850bac9e2a");

        public Guid Id
        {
            get
            {
                return IdValue;
            }
        }

        public Guid QuantityId
        {
            get
            {
                return TravellingSpeedQuantity.IdValue;
            }
        }

        public string DisplayName
        {
            get
            {
                return IoC.LanguageIsEnglish ? @"Feet per second" : @"Футы в секунду";
            }
        }

        public string UnitStr
        {
            get
            {
                return IoC.LanguageIsEnglish ? @"ft/s" : @"фт/с";
            }
        }

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        public double PriorityIndex
        {
            get
            {
                // Set to 0.0, below the 1.0 of the feet-per-minute unit in the same system.
                return 0.0;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get
            {
                return new PhysicalQuantityUnitFormatting
                {
                    GroupDigits = true,
                    DigitsAfterCommaForDisplay = 1,
                    DigitsAfterCommaForStorage = 3,
                };
            }
        }

        public double DisplayValue(double internalValue)
        {
            // Unlike the per-minute unit, no factor of 60 is applied here, so a stored 2 shows as
            // FromMetersToFeet(2).
            return Conversions.FromMetersToFeet(internalValue);
        }

        public double InternalValue(double displayValue)
        {
            // Reverses DisplayValue, so a shown value converts back to the stored meter-based
            // number.
            return Conversions.FromFeetToMeters(displayValue);
        }
    }
}
