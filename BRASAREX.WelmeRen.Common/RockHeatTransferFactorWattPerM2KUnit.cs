/*
 * Describes the watt per square metre kelvin unit of the heat transfer factor for the standard and
 * post-Soviet unit systems. Its conversions pass values through unchanged, so the internal heat
 * transfer factor is in this unit's scale, and the kilocalorie and Btu units scale from it.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Ватт на метр квадратный Кельвин
    /// </summary>
    public class RockHeatTransferFactorWattPerM2KUnit : IPhysicalQuantityUnit
    {
        public readonly static Guid IdValue = new Guid("aed4134d-4e6a-45fc-91ea-82ea1d2a6042");
        public Guid Id => IdValue;

        public Guid QuantityId => RockHeatTransferFactorQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Watt per square meter, degree Kelvin" : "Ватт на метр квадратный Кельвин";

        public string UnitStr => IoC.LanguageIsEnglish ? "W/m2.K" : "Вт/м2.К";

        public double PriorityIndex => 1;
        
        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get => new PhysicalQuantityUnitFormatting()
            {
                DigitsAfterCommaForDisplay = 4,
                DigitsAfterCommaForStorage = 6,
            };
        }

        /// <summary>
        /// Identity: internal 3.5 shows as 3.5, and the default formatting asks for four digits
        /// after the comma for display and six for storage.
        /// </summary>
        public double DisplayValue(double internalValue)
        {
            return internalValue;
        }

        public double InternalValue(double displayValue)
        {
            return displayValue;
        }
    }
}
