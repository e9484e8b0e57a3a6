/*
 * Defines liters per second as a water flow unit for the standard and post-Soviet systems. The
 * internal value is stored in cubic meters per second, so the only conversion is a factor of 1000
 * liters per cubic meter. DisplayValue and InternalValue are exact inverses of each other.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeCalculation
{
    internal class WaterFlowLiterPerSUnit : IPhysicalQuantityUnit
    {
        public Guid Id => IdValue;
        public Guid QuantityId => WaterFlowQuantity.IdValue;
        public string DisplayName => IoC.LanguageIsEnglish ? "Liters per second" : "Литр в секунду";
        public string UnitStr => IoC.LanguageIsEnglish ? "l/s" : "л/с";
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
                // A new object is built on each read: whole numbers are shown, while two digits
                // after the comma are kept for storage.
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
            // Example: an internal 0.0025 m3/s times 1000 gives 2.5 l/s. With zero display digits,
            // it is shown without a fraction.
            return internalValue * 1000.0;
        }

        public double InternalValue(double displayValue)
        {
            // Dividing by 1000 reverses the display scaling, so 2.5 l/s is stored as 0.0025.
            return displayValue / 1000.0;
        }

        public static readonly Guid IdValue = new Guid("0ab27302-aa83-43ce-9048-9e6a96365bac");
    }
}
