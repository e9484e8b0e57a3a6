/*
 * Describes the meters-per-minute unit of the human travelling speed quantity for the standard and
 * post-Soviet unit systems. Stored values are meters per second, as the identity conversions of
 * the meter-per-second unit show, so this unit only rescales time by 60.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class TravellingSpeedMeterPerMinuteUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("0b411c19-d080-4d65-a335-59734c40c8a7");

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
                return IoC.LanguageIsEnglish ? @"Meters per minute" : @"Метр в минуту";
            }
        }

        public string UnitStr
        {
            get
            {
                return IoC.LanguageIsEnglish ? @"m/min" : @"м/мин";
            }
        }

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                // Not offered in the imperial system, which lists the feet-based units instead.
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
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
                // Displays whole numbers and stores one decimal, coarser than the other speed
                // units, which show one decimal and store three.
                return new PhysicalQuantityUnitFormatting
                {
                    GroupDigits = true,
                    DigitsAfterCommaForDisplay = 0,
                    DigitsAfterCommaForStorage = 1,
                };
            }
        }

        public double DisplayValue(double internalValue)
        {
            // Example: a stored 1.5 shows as 90, and InternalValue below divides 90 by 60 to get
            // 1.5 back.
            return internalValue * 60.0;
        }

        public double InternalValue(double displayValue)
        {
            return displayValue / 60.0;
        }
    }
}
