/*
 * Shows air quantity in cubic metres per minute for the post-Soviet system, scaling the stored
 * per-second value by sixty.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    public class AirQM3PerMinuteUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("6c04e470-3a7e-4dfd-9166-67f7dba1399c");

        public Guid Id => IdValue;

        public Guid QuantityId => AirQQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Cubic meters per minute" : "Метр кубический в минуту";
        public string UnitStr => IoC.LanguageIsEnglish ? "m3/min" : "м3/мин";

        /// <summary>
        /// Zero here, while the cubic-metres-per-second unit for the same quantity has 1.
        /// </summary>
        public double PriorityIndex => 0;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                // Only the post-Soviet system lists this unit. The standard system gets the
                // per-second unit instead.
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get
            {
                return new PhysicalQuantityUnitFormatting
                {
                    DigitsAfterCommaForDisplay = 0,
                    DigitsAfterCommaForStorage = 2,
                    GroupDigits = true
                };
            }
        }

        public double DisplayValue(double internalValue)
        {
            // A stored 2 m3/s is shown as 120 m3/min, and InternalValue divides by 60 to return 2.
            return internalValue * 60;
        }
        public double InternalValue(double displayValue)
        {
            return displayValue / 60;
        }
    }
}
