/*
 * Shows air quantity in thousands of cubic feet per minute for the Imperial system. It builds on
 * the cubic-metre conversion helpers and adds time and thousands scaling.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    public class AirQKFt3PerMinuteUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("d9b397cb-0431-471d-95e2-0c0934970ba6");

        public Guid Id => IdValue;

        public Guid QuantityId => AirQQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Thousands cubic feet per minute" : "Тысяча футов кубических в минуту";
        // Норматив по СИ CFM (scfm, cfpm) 1 CFM = 0, 0283 м3/мин
        public string UnitStr => "kcfpm";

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
                return new PhysicalQuantityUnitFormatting
                {
                    DigitsAfterCommaForDisplay = 2,
                    DigitsAfterCommaForStorage = 5,
                    GroupDigits = true
                };
            }
        }

        public double DisplayValue(double internalValue)
        {
            // Converts the stored cubic metres per second to cubic feet, multiplies by 60 to get a
            // per-minute rate, then divides by 1000. A stored 1 shows as FromM3ToFt3(1) × 0.06.
            return Conversions.FromM3ToFt3(internalValue) * 60 / 1000;
        }
        public double InternalValue(double displayValue)
        {
            // Undoes the steps in reverse: cubic feet to cubic metres, per minute to per second,
            // then thousands to single units.
            return Conversions.FromFt3ToM3(displayValue) / 60 * 1000;
        }
    }
}
