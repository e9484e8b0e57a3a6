/*
 * Describes MN·s2/m8 as a hydraulic-resistance unit of the standard system. Its QuantityId is
 * PipeHydraulicRQuantity, the same quantity as the Atkinson and murg units. DisplayValue divides
 * by 1000000 and InternalValue multiplies by it, so it shows a millionth of what
 * PipeSpecificRNS2PerM8Unit shows.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeCalculation
{
    public class PipeSpecificRMegaNS2PerM8Unit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("e53f55a9-f3f8-4d7d-ba4a-6f85b33f6bdd");
        public Guid Id => IdValue;

        public Guid QuantityId => PipeHydraulicRQuantity.IdValue;

        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish == false) return "Мега ньютон-секунда в квадрате на метр в восьмой";
                else return "Mega newton square second per meter in the eighth degree";
            }
        }

        public string UnitStr
        {
            get
            {
                if (IoC.LanguageIsEnglish == false) return "МН.с2/м8";
                else return "MN.s2/m8";
            }
        }

        /// <summary>
        /// 1.1 is the highest PriorityIndex among the shown hydraulic-resistance units, just above
        /// the N·s2/m8 unit's 1.0.
        /// </summary>
        public double PriorityIndex => 1.1;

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
                // DigitsAfterCommaForStorage is not set, so storage precision is whatever
                // PhysicalQuantityUnitFormatting starts with.
                return new PhysicalQuantityUnitFormatting()
                {
                    DigitsAfterCommaForDisplay = 2,
                    MaxNonZeroDigitsAfterComma = 2,
                    GroupDigits = true,
                };
            }
        }

        /// <summary>
        /// Example: 2500000 internal shows as 2.5 MN·s2/m8, and InternalValue(2.5) gives 2500000.
        /// </summary>
        public double DisplayValue(double internalValue)
        {
            //Перевод в МН.с2/м8
            return internalValue / 1000000;
        }

        public double InternalValue(double displayValue)
        {
            //Перевод в Н.с2/м8
            return displayValue * 1000000;
        }
    }
}
