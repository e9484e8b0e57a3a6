/*
 * Defines two display units for the rib operating costs quantity: rubles per meter-year and
 * thousands of rubles per meter-year. Internal values are held in rubles per meter-year. The ruble
 * unit passes values through unchanged, and the thousands unit scales by 1000 in each direction.
 * Each unit picks its Russian or English name from IoC.LanguageIsEnglish and registers in both
 * systems of units. A two-member enum follows.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.AirflowCalculation
{
    internal class RibOperatingCostsRubPerMYearUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Static so that QuantityId links and other lookups can name this unit without an
        /// instance; Id returns the same value.
        /// </summary>
        public static readonly Guid IdValue = new Guid("5B19B604-F710-433D-9E66-BAD1C5C954E1");
        public Guid Id
        { get { return IdValue; } }

        public Guid QuantityId
        { get { return RibOperatingCostsQuantity.IdValue; } }

        public string DisplayName
        {
            get
            {
                // The language flag is checked on every read, so a language switch takes effect
                // without rebuilding the unit.
                if (IoC.LanguageIsEnglish)
                    return "Rubles per meter year";
                return "Рублей на метр год";
            }
        }

        public string UnitStr
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "rub/(m*year)";
                return "руб/(м*год)";
            }
        }

        public double PriorityIndex
        { get { return 1; } }

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                // Yielded lazily, so each enumeration lists both systems afresh.
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// A new formatting object is built on every read, so a caller that edits it does not
        /// change the default seen by others.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting
        { get { return new PhysicalQuantityUnitFormatting() { DigitsAfterCommaForDisplay = 0, DigitsAfterCommaForStorage = 2, GroupDigits = true }; } }

        /// <summary>
        /// The identity conversion makes this the base unit in which internal values are kept.
        /// </summary>
        public double DisplayValue(double internalValue)
        { return internalValue; }

        public double InternalValue(double displayValue)
        { return displayValue; }
    }
    internal class RibOperatingCostsThRubPerMYearUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("34793EED-AEAB-4FB2-AB94-0A8124BF2A8A");
        public Guid Id
        { get { return IdValue; } }

        public Guid QuantityId
        { get { return RibOperatingCostsQuantity.IdValue; } }

        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "Thousands of rubles per meter year";
                return "Тысяч рублей на метр год";
            }
        }

        public string UnitStr
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "th.rub/(m*year)";
                return "тыс.руб/(м*год)";
            }
        }

        /// <summary>
        /// This unit reports 0 here, against 1 for the ruble unit.
        /// </summary>
        public double PriorityIndex
        { get { return 0; } }

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting
        { get { return new PhysicalQuantityUnitFormatting() { DigitsAfterCommaForDisplay = 0, DigitsAfterCommaForStorage = 2, GroupDigits = true }; } }

        /// <summary>
        /// For example, an internal 2500 rubles per meter-year displays as 2.5 here, and
        /// InternalValue turns 2.5 back into 2500.
        /// </summary>
        public double DisplayValue(double internalValue)
        { return internalValue / 1000; }

        public double InternalValue(double displayValue)
        { return displayValue * 1000; }
    }

    internal enum QProperties1
    {
        Recirculation,
        UsedAir,
    }
}
