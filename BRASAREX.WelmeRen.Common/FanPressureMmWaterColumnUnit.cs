/*
 * Describes the millimetre-of-water-column unit of fan pressure, listed only for the post-Soviet
 * unit system. Its conversions pass values through unchanged, so the internal fan pressure is in
 * this unit's scale, and the pascal, decapascal and inch units convert from it.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Миллиметр водного столба
    /// </summary>
    public class FanPressureMmWaterColumnUnit : IPhysicalQuantityUnit
    {
        public readonly static Guid IdValue = new Guid("2913f6c1-6479-46b3-86fe-21abe95b2008");
        public Guid Id => IdValue;

        public Guid QuantityId => FanPressureQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Millimeter of water column" : "Миллиметр водного столба";

        public string UnitStr => IoC.LanguageIsEnglish ? "mmH2O" : "мм вод ст";

        public double PriorityIndex => 1;
        
        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get => new PhysicalQuantityUnitFormatting()
            {
                DigitsAfterCommaForDisplay = 1,
                DigitsAfterCommaForStorage = 2,
                GroupDigits = true
            };
        }

        /// <summary>
        /// Identity: internal 12.3 shows as 12.3, and display formatting asks for one digit after
        /// the comma.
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
