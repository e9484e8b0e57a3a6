/*
 * Describes the meter as a pipe-length unit for both the standard and the post-Soviet systems,
 * linked to PipeLengthQuantity. Its display value equals the internal value, so meters are the
 * internal length unit that the foot unit converts from and back to.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.PipeCalculation
{
    class PipeLengthMeterUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("f9cdf936-fda9-4c82-9f85-94646b83e639");
        public Guid Id => IdValue;

        public Guid QuantityId => PipeLengthQuantity.IdValue;

        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish == false) return "Метр";
                else return "Meter";
            }
        }

        public string UnitStr
        {
            get
            {
                if (IoC.LanguageIsEnglish == false) return "м";
                else return "m";
            }
        }

        public double PriorityIndex => 1;

        /// <summary>
        /// Yields two system ids in this order, so this one unit serves both systems. Each
        /// enumeration restarts the iterator and yields both again.
        /// </summary>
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
                // Same formatting as the foot unit: whole numbers on display and two decimals for
                // storage.
                return new PhysicalQuantityUnitFormatting()
                {
                    DigitsAfterCommaForDisplay = 0,
                    DigitsAfterCommaForStorage = 2,
                    GroupDigits = true,
                };
            }
        }

        /// <summary>
        /// Identity: 120 internal shows as 120 m, and InternalValue returns its input unchanged
        /// too.
        /// </summary>
        public double DisplayValue(double internalValue)
        {
            //Перевод в метры
            return internalValue;
        }

        public double InternalValue(double displayValue)
        {
            //Перевод в метры
            return displayValue;
        }
    }
}
