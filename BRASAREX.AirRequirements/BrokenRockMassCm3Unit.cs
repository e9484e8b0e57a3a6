/*
 * Describes the cubic centimeter as a display unit of the broken rock mass quantity, offered in
 * the standard and post-Soviet systems of units. Values are held internally in cubic meters, the
 * unit that the m3 unit shows unchanged, and are scaled by one million in each direction. The
 * display name and abbreviation are picked from the interface language on every read.
 */
using System;
using BRASAREX.AirRequirements;
using BRASAREX.WelmeRen.Common;
using System.Collections.Generic;
using BRASAREX.AirRequirements.Units.Dalnora.Volume;

namespace BRASAREX.AirRequirements
{
    public sealed class BrokenRockMassCm3Unit : IPhysicalQuantityUnit
    {
        #region IPhysicalQuantitySingleUnit Pattern

        public readonly static Guid IdValue = new Guid("ed162160-781d-4a3a-ae0c-8c62bff01bd4");
        public Guid Id => IdValue;

        public Guid QuantityId => BrokenRockMassQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Cubic centimeter" : "Кубический сантиметр";
        public string UnitStr => IoC.LanguageIsEnglish ? "cm3" : "см3";

        public double PriorityIndex => 1;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }
        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting { DigitsAfterCommaForDisplay = 0, DigitsAfterCommaForStorage = 1, GroupDigits = true };

        /// <summary>
        /// Example: an internal 0.0025 m3 gives 0.0025 × 1000 × 1000 = 2500 cm3, and InternalValue
        /// divides 2500 back down by the same factor.
        /// </summary>
        public double DisplayValue(double internalValue) => internalValue * 1000 * 1000;

        public double InternalValue(double displayValue) => displayValue / 1000 / 1000;

        #endregion
    }
}
