/*
 * Describes N·s2/m8 as a hydraulic-resistance unit of the standard system, linked to
 * PipeHydraulicRQuantity, and shows the internal value unchanged. It has the same names and
 * abbreviation as PipeRNS2PerM8Unit but belongs to a different quantity, with a different Id and
 * formatting.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeCalculation
{
    public class PipeSpecificRNS2PerM8Unit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("b8aecd7b-e4da-47ed-95df-8d47483701d8");
        public Guid Id => IdValue;

        public Guid QuantityId => PipeHydraulicRQuantity.IdValue;

        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish == false) return "Ньютон-секунда в квадрате на метр в восьмой";
                else return "Newton square second per meter in the eighth degree";
            }
        }

        public string UnitStr
        {
            get
            {
                if (IoC.LanguageIsEnglish == false) return "Н.с2/м8";
                else return "N.s2/m8";
            }
        }

        public double PriorityIndex => 1.0;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return StandardSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get
            {
                // Leaves DigitsAfterCommaForStorage unset and limits display to two nonzero digits
                // after the comma, the same settings as the mega variant.
                return new PhysicalQuantityUnitFormatting()
                {
                    DigitsAfterCommaForDisplay = 2,
                    MaxNonZeroDigitsAfterComma = 2,
                    GroupDigits = true,
                };
            }
        }

        /// <summary>
        /// Identity: 2500000 internal shows as 2500000 here and as 2.5 in the mega unit.
        /// </summary>
        public double DisplayValue(double internalValue)
        {
            //Перевод в Н.с2/м8
            return internalValue;
        }

        public double InternalValue(double displayValue)
        {
            //Перевод в Н.с2/м8
            return displayValue;
        }
    }
}
