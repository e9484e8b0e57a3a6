/*
 * Defines the ventilation time quantity and its only unit, the minute. The minute unit is listed
 * under the post-Soviet, standard and imperial systems alike, and it points back to the quantity
 * through QuantityId. Both classes give the same localized abbreviation, which is chosen from the
 * interface language each time it is read. Internal values are seconds, and they are shown as
 * minutes.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    public class GalravexVentilationTimeQuantity : IPhysicalQuantity
    {
        #region IPhysicalQuantitySingleDimention Pattern

        public static readonly Guid IdValue = new Guid("4590c70b-b1e7-43de-8583-42d5ac2dcabc");
        public Guid Id { get { return IdValue; } }
        public string DisplayName => IoC.LanguageIsEnglish ? @"The time of airing" : "Время проветривания";

        public string UnitStr => IoC.LanguageIsEnglish ? @"min" : @"мин";
        #endregion
    }


    public class GalravexVentilationTimeMinuteUnit : IPhysicalQuantityUnit
    {
        #region IPhysicalQuantitySingleUnit Pattern

        public static readonly Guid IdValue = new Guid("209b9f13-28c5-43d7-8860-8f4509e2e2a9");
        public Guid Id { get { return IdValue; } }
        public Guid QuantityId { get { return GalravexVentilationTimeQuantity.IdValue; } }
        public string DisplayName => IoC.LanguageIsEnglish ? @"Minute" : "Минута";
        public string UnitStr => IoC.LanguageIsEnglish ? @"min" : @"мин";
       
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
        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting { DigitsAfterCommaForDisplay = 0, DigitsAfterCommaForStorage = 2, GroupDigits = true };

        /// <summary>
        /// Example: 1800 internal seconds display as 1800 / 60 = 30 minutes, and InternalValue
        /// multiplies 30 back to 1800.
        /// </summary>
        public double DisplayValue(double internalValue) => internalValue / 60;

        public double InternalValue(double displayValue) => displayValue * 60;

        #endregion
    }
}
