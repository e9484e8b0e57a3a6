/*
 * Shows air resistance in Atkinsons for the Imperial system, scaling the stored value by
 * Conversions.G and a fixed factor. Its formatting sets thresholds for large and near-zero values.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    public class AirResistanceAtkinsonUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("7538b948-6c14-4a65-b8f4-48cb02fc0d63");

        public Guid Id => IdValue;

        public Guid QuantityId => AirResistanceQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Atkinson" : "Аткинсон";
        public string UnitStr => "Atk";

        public double PriorityIndex => 0;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get
            {
                // Its LargeValue of 10 and EqualToZeroValue of 1e-3 are larger than the kilomurg
                // unit's 1 and 1e-6.
                return new PhysicalQuantityUnitFormatting
                {
                    DigitsAfterCommaForDisplay = 3,
                    DigitsAfterCommaForStorage = 5,
                    MaxNonZeroDigitsAfterComma = 2,
                    RoundLargeValuesToInteger = true,

                    LargeValue = 10,
                    EqualToZeroValue = 1e-3
                };
            }
        }

        public double DisplayValue(double internalValue)
        {
            // Multiplies by G and then by 16.747, so a stored 1 shows as G × 16.747.
            return internalValue * /*Пересчитаем Lbf/min^2 в Pa/m^2*/ Conversions.G * 16.747;
        }
        public double InternalValue(double displayValue)
        {
            // Divides by the same two factors in the same order, undoing DisplayValue apart from
            // rounding.
            return displayValue / /*Пересчитаем Lbf/min^2 в Pa/m^2*/ Conversions.G / 16.747;
        }
    }
}
