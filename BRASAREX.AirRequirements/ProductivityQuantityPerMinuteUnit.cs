/*
 * Describes tons per minute as the display unit of the productivity quantity, listed under the
 * standard and post-Soviet systems. Its conversion is the identity, so internal productivity
 * values are already in tons per minute and pass through unchanged.
 */
using System;
using System.Collections.Generic;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// Техническая производительность комбайна выражена в т/мин.
    /// </summary>
    internal class ProductivityQuantityPerMinuteUnit : IPhysicalQuantityUnit
    {
        #region IPhysicalQuantitySingleUnit Pattern

        public static readonly Guid IdValue = new Guid("88707f5b-8dd7-4f68-bdf6-03068aaee426");

        public Guid Id => IdValue;

        public Guid QuantityId => ProductivityQuantity.IdValue;

        /// <summary>
        /// The name and abbreviation are picked by IoC.LanguageIsEnglish at each access, so a
        /// change of language applies to every later read.
        /// </summary>
        public string DisplayName => IoC.LanguageIsEnglish ? @"Metric tons per minute" : "Тонны в минуту";

        public string UnitStr => IoC.LanguageIsEnglish ? @"t/min" : @"т/мин";

        public double PriorityIndex => 1;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }
        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting { DigitsAfterCommaForDisplay = 2, DigitsAfterCommaForStorage = 5, GroupDigits = true };

        public double DisplayValue(double internalValue) => internalValue;

        public double InternalValue(double displayValue) => displayValue;

        #endregion
    }
}
