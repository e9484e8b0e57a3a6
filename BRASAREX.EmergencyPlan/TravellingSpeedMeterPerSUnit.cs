/*
 * Describes the meters-per-second unit of the human travelling speed quantity for the standard and
 * post-Soviet unit systems. Its conversions are the identity, which makes the stored value meters
 * per second; the other three speed units convert from that same number.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class TravellingSpeedMeterPerSUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("d1a0ccd6-b3fd-4236-aac0-4226db4a56b7");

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
                return IoC.LanguageIsEnglish ? @"Meters per second" : @"Метр в секунду";
            }
        }

        public string UnitStr
        {
            get
            {
                return IoC.LanguageIsEnglish ? @"m/s" : @"м/с";
            }
        }

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }

        public double PriorityIndex
        {
            get
            {
                // Set to 0.0, while the meters-per-minute unit in the same systems uses 1.0.
                return 0.0;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get
            {
                // Built anew on each access, so a caller that adjusts the returned object does not
                // affect later results.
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
            // A stored 1.5 shows as 1.5 m/s here and, in the other units, as 90 m/min or
            // FromMetersToFeet(1.5) ft/s.
            return internalValue;
        }

        public double InternalValue(double displayValue)
        {
            return displayValue;
        }
    }
}
