/*
 * Presents post-Soviet air pressure in millimetres of water column, with the display value equal
 * to the stored value. Other pressure units pass stored values to helpers named as taking
 * millimetres of water.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    public class AirPressureMmWaterColumnUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("f2eda787-57f5-4597-8085-58f35497f648");

        public Guid Id => IdValue;

        public Guid QuantityId => AirPressureQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Millimeter of water column" : "Миллиметр водного столба";
        /// <summary>
        /// Returns an empty string while IoC.Language is null. LanguageIsEnglish is read only once
        /// a language is set.
        /// </summary>
        public string UnitStr => IoC.Language == null ? "" : (IoC.LanguageIsEnglish ? "mmH2O" : "мм вод ст");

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
            get
            {
                return new PhysicalQuantityUnitFormatting
                {
                    DigitsAfterCommaForDisplay = 1,
                    DigitsAfterCommaForStorage = 3,
                    GroupDigits = true
                };
            }
        }

        public double DisplayValue(double internalValue)
        {
            // Identity in both directions, so no rounding is added on display or on save.
            return internalValue;
        }
        public double InternalValue(double displayValue)
        {
            return displayValue;
        }
    }
}
