/*
 * Describes the foot unit of the radius quantity. DisplayValue divides a stored value by
 * Conversions.MetersPerFoot and InternalValue multiplies by it. The unit is offered only under the
 * imperial system, with one display decimal.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.Heat
{
    internal class RibRadiusFootUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("23490b10-00c7-44a3-8862-099bb9670fa8");

        public double DisplayValue(double internalValue) => internalValue / Conversions.MetersPerFoot;
        /// <summary>
        /// This multiplies by the same constant that DisplayValue divides by, so a value entered
        /// and shown again comes back unchanged up to floating-point rounding.
        /// </summary>
        public double InternalValue(double displayValue) => displayValue * Conversions.MetersPerFoot;

        public Guid Id => IdValue;

        public Guid QuantityId => RibRadiusQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Foot" : "Фут";

        public string UnitStr => "ft";

        public double PriorityIndex => 1; // При сравнении двух единиц измерения с одинаковыми индексами приоритета преобразуем в эту.

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting { DigitsAfterCommaForDisplay = 1, DigitsAfterCommaForStorage = 2, GroupDigits = false };
    }
}
