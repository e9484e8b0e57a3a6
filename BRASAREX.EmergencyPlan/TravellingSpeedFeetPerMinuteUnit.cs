/*
 * Describes the feet-per-minute unit of the human travelling speed quantity, offered only in the
 * imperial system. The stored value is the one the meter-per-second unit shows unchanged, so the
 * conversions here change both the length unit, through Conversions, and the time unit, by a
 * factor of 60.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class TravellingSpeedFeetPerMinuteUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("07e57a44-e249-4ef2-9ac9-b02287567f11");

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
                return IoC.LanguageIsEnglish ? @"Feet per minute" : @"Футы в минуту";
            }
        }

        public string UnitStr
        {
            get
            {
                return IoC.LanguageIsEnglish ? @"ft/min" : @"фт/мин";
            }
        }

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                // Listed for the imperial system alone.
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        public double PriorityIndex
        {
            get
            {
                return 1.0;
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
            // Meters become feet first, then per second becomes per minute by multiplying by 60,
            // so a stored 2 gives FromMetersToFeet(2) × 60.
            return Conversions.FromMetersToFeet(internalValue) * 60.0;            
        }

        public double InternalValue(double displayValue)
        {
            // Inverse of DisplayValue: feet go back to meters, then dividing by 60 returns a
            // per-second value.
            return Conversions.FromFeetToMeters(displayValue) / 60.0;
        }
    }
}
