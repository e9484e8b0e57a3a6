/*
 * Describes the cubic meter as a display unit of broken rock mass for the standard and post-Soviet
 * systems. Both conversions are the identity, so internal values are in cubic meters. The cm3 and
 * in3 units scale their values from this base.
 */
using System;
using BRASAREX.AirRequirements;
using BRASAREX.WelmeRen.Common;
using System.Collections.Generic;
using BRASAREX.AirRequirements.Units.Dalnora.Volume;

namespace BRASAREX.AirRequirements
{
    public sealed class BrokenRockMassM3Unit : IPhysicalQuantityUnit
    {
        #region IPhysicalQuantitySingleUnit Pattern

        public readonly static Guid IdValue = new Guid("eb8e666c-9292-488f-b832-1da97d2312ec");
        public Guid Id => IdValue;

        public Guid QuantityId => BrokenRockMassQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Cubic meter" : "Кубический метр";
        public string UnitStr => IoC.LanguageIsEnglish ? "m3" : "м3";

        public double PriorityIndex => 2;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }
        /// <summary>
        /// Six stored decimals resolve values down to 0.000001 m3, which is one cubic centimeter.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting { DigitsAfterCommaForDisplay = 4, DigitsAfterCommaForStorage = 6, GroupDigits = true };

        public double DisplayValue(double internalValue) => internalValue;

        public double InternalValue(double displayValue) => displayValue;

        #endregion
    }
}
