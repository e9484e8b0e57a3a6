/*
 * Defines pump rotation speed as a quantity and adds one more unit, cubic feet per hour, to
 * WaterFlowQuantity. That unit turns an internal volume per second into cubic feet per hour by
 * converting the volume and multiplying by 3600. It converts back the other way and is listed only
 * under the imperial system.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeCalculation
{
    /// <summary>
    /// Скорость вращения насоса
    /// </summary>
    class PumpSpeedQuantity : IPhysicalQuantity
    {
        /// <summary>
        /// Идентификатор
        /// </summary>
        public static readonly Guid IdValue = Guid.Parse("b950678b-bcb4-4aa9-b9d5-5ca94b92181f");

        /// <summary>
        /// The rpm and hertz units return this Guid from their QuantityId.
        /// </summary>
        public Guid Id => IdValue;

        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "Pump rotation speed";
                else
                    return "Скорость вращения насоса";
            }
        }
    }
    /// <summary>
    /// Фут кубический в час
    /// </summary>
    class WaterFlowFt3PerHourUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Идентификатор
        /// </summary>
        public static readonly Guid IdValue = Guid.Parse("9acd4ffb-cd90-4ff4-83df-5ac25a9076e6");

        public Guid Id => IdValue;

        /// <summary>
        /// This unit belongs to water flow, not to the pump speed quantity defined above.
        /// </summary>
        public Guid QuantityId => WaterFlowQuantity.IdValue;

        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "Cubic feet per hour";
                else
                    return "Фут кубический в час";
            }
        }

        public string UnitStr
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "cfph";
                else
                    return "фт3/ч";
            }
        }

        /// <summary>
        /// -1 is the lowest index among the units in these files.
        /// </summary>
        public double PriorityIndex => -1;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
        {
            DigitsAfterCommaForDisplay = 0,
            DigitsAfterCommaForStorage = 2,
            GroupDigits = true
        };

        public double DisplayValue(double internalValue)
        {
            // Converts the volume first, then multiplies by 3600 seconds per hour. If FromM3ToFt3
            // gives 0.5 for the internal value, the display is 1800 ft³/h. InternalValue converts
            // feet back to metres and divides by 3600.
            return Conversions.FromM3ToFt3(internalValue) * 3600;
        }

        public double InternalValue(double displayValue)
        {
            return Conversions.FromFt3ToM3(displayValue) / 3600;
        }
    }
}
