/*
 * Describes the cubic inch as the imperial display unit of broken rock mass. It converts to and
 * from the internal cubic-meter value by dividing or multiplying by 0.0254 three times, because
 * one inch is 0.0254 m. The unit is listed only under the imperial system.
 */
using System;
using BRASAREX.AirRequirements;
using BRASAREX.WelmeRen.Common;
using System.Collections.Generic;
using BRASAREX.AirRequirements.Units.Dalnora.Volume;

namespace BRASAREX.AirRequirements
{
    public sealed class BrokenRockMassIn3Unit : IPhysicalQuantityUnit
    {
        #region IPhysicalQuantitySingleUnit Pattern

        public readonly static Guid IdValue = new Guid("bfcf722c-830f-4846-a286-19b9aff041dc");
        public Guid Id => IdValue;

        public Guid QuantityId => BrokenRockMassQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Cubic inch" : "Кубический дюйм";
        public string UnitStr => IoC.LanguageIsEnglish ? "in3" : "д3";

        public double PriorityIndex => 3;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return ImperialSystemOfUnits.IdValue;
            }
        }
        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting { DigitsAfterCommaForDisplay = 3, DigitsAfterCommaForStorage = 5, GroupDigits = true };

        /// <summary>
        /// Example: 0.001 m3 divided by 0.0254 three times is about 61.02 in3, and InternalValue
        /// multiplies that value back to 0.001.
        /// </summary>
        public double DisplayValue(double internalValue) => internalValue / 0.0254 / 0.0254 / 0.0254;

        public double InternalValue(double displayValue) => displayValue * 0.0254 * 0.0254 * 0.0254;

        #endregion
    }
}
