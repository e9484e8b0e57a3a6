/*
 * Gives pump rotation speed two units: revolutions per minute, which passes internal values
 * through unchanged, and hertz, which divides by 60. Internal speed is therefore held in
 * revolutions per minute. Both units list all three systems of units, so neither is tied to one
 * system the way the pressure and resistance units are.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeCalculation
{
    /// <summary>
    /// Число оборотов в минуту
    /// </summary>
    class PumpSpeedRpmUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Идентификатор
        /// </summary>
        public static readonly Guid IdValue = Guid.Parse("fbf3a0a9-ae40-4ca4-a639-fdcdfef55121");

        public Guid Id => IdValue;

        /// <summary>
        /// Ties this unit to PumpSpeedQuantity, as the hertz unit below does.
        /// </summary>
        public Guid QuantityId => PumpSpeedQuantity.IdValue;

        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "Revolutions per minute";
                else
                    return "Число оборотов в минуту";
            }
        }

        public string UnitStr
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "rpm";
                else
                    return "об/мин";
            }
        }

        public double PriorityIndex => 1;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                // Yields the standard, post-Soviet and imperial ids in that order, each time the
                // sequence is enumerated.
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// Shows whole revolutions and stores one decimal.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
        {
            DigitsAfterCommaForDisplay = 0,
            DigitsAfterCommaForStorage = 1,
            GroupDigits = true
        };

        public double DisplayValue(double internalValue)
        {
            // An identity conversion. The hertz unit's factor of 60 assumes internal values are in
            // rpm.
            return internalValue;
        }

        public double InternalValue(double displayValue)
        {
            return displayValue;
        }
    }
    /// <summary>
    /// Герц
    /// </summary>
    class PumpSpeedHertzUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Идентификатор
        /// </summary>
        public static readonly Guid IdValue = Guid.Parse("19aa9e0d-2fa5-45f0-b868-70c51d5786e6");

        public Guid Id => IdValue;

        public Guid QuantityId => PumpSpeedQuantity.IdValue;

        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "Hertz";
                else
                    return "Герц";
            }
        }

        public string UnitStr
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "Hz";
                else
                    return "Гц";
            }
        }

        /// <summary>
        /// The hertz unit uses 0 here, while rpm uses 1.
        /// </summary>
        public double PriorityIndex => 0;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// One display decimal and three stored: 1000 rpm is 16.667 Hz in storage and 16.7 on
        /// screen.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
        {
            DigitsAfterCommaForDisplay = 1,
            DigitsAfterCommaForStorage = 3,
            GroupDigits = true
        };

        public double DisplayValue(double internalValue)
        {
            // Divides by 60 seconds per minute, so 1500 rpm displays as 25 Hz. InternalValue
            // multiplies by 60 to return to rpm.
            return internalValue / 60;
        }

        public double InternalValue(double displayValue)
        {
            return displayValue * 60;
        }
    }
}
