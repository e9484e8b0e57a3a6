/*
 * Defines the ventilation period quantity, stored internally in minutes, and two display units for
 * it. Minutes pass the value through unchanged, while seconds scale it by 60. Both units belong to
 * the same three systems of units and format with no decimals on display and two on storage.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// Время проветривания после взрывных работ (внутреннее значение в минутах)
    /// </summary>
    internal class VentPeriodQuantity : IPhysicalQuantity
    {
        /// <summary>
        /// Both unit classes point back to this id through QuantityId.
        /// </summary>
        public static readonly Guid IdValue = new Guid("0d54c753-788a-434e-ab6b-bd3c23dc3c25");

        public Guid Id => IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Ventilation period" : "Время проветривания";
    }

    /// <summary>
    /// Минута
    /// </summary>
    internal sealed class VentPeriodMinuteUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("a0431266-adce-45ca-bfbd-c236ac0d97be");
        public Guid Id => IdValue;

        public Guid QuantityId => VentPeriodQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Minute" : "Минута";
        public string UnitStr => IoC.LanguageIsEnglish ? "min" : "мин";

        public double PriorityIndex => 0;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return PostSovietUnionSystemOfUnits.IdValue;
                yield return StandardSystemOfUnits.IdValue;
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// A new formatting object is built on each read, so changing the returned object does not
        /// alter later defaults.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting { DigitsAfterCommaForDisplay = 0, DigitsAfterCommaForStorage = 2, GroupDigits = true };

        public double DisplayValue(double internalValue) => internalValue;

        public double InternalValue(double displayValue) => displayValue;
    }

    /// <summary>
    /// Секунда
    /// </summary>
    internal sealed class VentPeriodSecondUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("b3d89960-1afb-4cc0-bf48-4eac5bb2edff");
        public Guid Id => IdValue;

        public Guid QuantityId => VentPeriodQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Second" : "Секунда";
        public string UnitStr => IoC.LanguageIsEnglish ? "s" : "с";

        public double PriorityIndex => 1;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return PostSovietUnionSystemOfUnits.IdValue;
                yield return StandardSystemOfUnits.IdValue;
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting { DigitsAfterCommaForDisplay = 0, DigitsAfterCommaForStorage = 2, GroupDigits = true };

        /// <summary>
        /// Converts internal minutes to displayed seconds: 2.5 min shows as 150 s.
        /// </summary>
        public double DisplayValue(double internalValue) => internalValue * 60;

        /// <summary>
        /// Converts typed seconds back to minutes: 45 s is stored as 0.75.
        /// </summary>
        public double InternalValue(double displayValue) => displayValue / 60;
    }
}
