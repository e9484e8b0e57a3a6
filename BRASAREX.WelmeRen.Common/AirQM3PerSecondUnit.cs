/*
 * Presents standard-system air quantity in cubic metres per second. The display value equals the
 * stored value, so stored airflow is in cubic metres per second.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    public class AirQM3PerSecondUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("3e91bc78-114a-42a0-9199-65363092c0f6");

        public Guid Id => IdValue;

        public Guid QuantityId => AirQQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Cubic meters per second" : "Метр кубический в секунду";
        public string UnitStr => IoC.LanguageIsEnglish ? "m3/s" : "м3/с";

        public double PriorityIndex => 1;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return StandardSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get
            {
                // A new formatting object is returned on each read, so callers can change it
                // freely.
                return new PhysicalQuantityUnitFormatting
                {
                    DigitsAfterCommaForDisplay = 1,
                    DigitsAfterCommaForStorage = 3,
                    GroupDigits = true
                };
            }
        }

        public double DisplayValue(double internalValue)
        {
            // There is no arithmetic in either direction. The minute-based and Imperial flow units
            // scale from exactly this figure.
            return internalValue;
        }
        public double InternalValue(double displayValue)
        {
            return displayValue;
        }
    }
}
