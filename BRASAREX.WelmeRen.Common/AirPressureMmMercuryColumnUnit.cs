/*
 * Shows air pressure in millimetres of mercury for the post-Soviet system. Both directions are
 * delegated to dedicated Conversions helpers between water and mercury columns.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    public class AirPressureMmMercuryColumnUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("1512a15e-ee0b-4f81-8f09-3c9c0c24a1dc");

        public Guid Id => IdValue;

        public Guid QuantityId => AirPressureQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Millimeter of mercury column" : "Миллиметр ртутного столба";
        public string UnitStr => IoC.LanguageIsEnglish ? "mmHg" : "мм рт ст";

        /// <summary>
        /// Among the air pressure units here, only this one has a negative priority.
        /// </summary>
        public double PriorityIndex => -1;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get
            {
                return new PhysicalQuantityUnitFormatting
                {
                    DigitsAfterCommaForDisplay = 2,
                    DigitsAfterCommaForStorage = 3
                };
            }
        }

        public double DisplayValue(double internalValue)
        {
            // The stored value goes straight into the water-to-mercury helper, so it is read as
            // millimetres of water column.
            return Conversions.FromMmWaterColumnToMmMercuryColumn(internalValue);
        }
        public double InternalValue(double displayValue)
        {
            // InternalValue must stay the inverse of DisplayValue, or a value that is edited and
            // saved would drift.
            return Conversions.FromMmMercuryColumnToMmWaterColumn(displayValue);
        }
    }
}
