/*
 * Describes N·s2/m8 as the pipe-resistance unit of the standard system, tied to PipeRQuantity
 * rather than PipeHydraulicRQuantity. Its conversions are the identity, so the internal value is
 * shown unchanged. The s2/m5 and s2/ft5 units of the same quantity scale by 1000 and Conversions.G
 * instead.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.PipeCalculation
{
    class PipeRNS2PerM8Unit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("82f5476d-e15c-43b3-bcf7-65522788db13");
        public Guid Id => IdValue;

        public Guid QuantityId => PipeRQuantity.IdValue;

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

        public double PriorityIndex => 1;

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
                // Asks for zero storage decimals, unlike every other unit here that sets
                // DigitsAfterCommaForStorage.
                return new PhysicalQuantityUnitFormatting()
                {
                    DigitsAfterCommaForDisplay = 0,
                    DigitsAfterCommaForStorage = 0,
                    GroupDigits = true,
                };
            }
        }

        /// <summary>
        /// Identity: 45000 internal shows as 45000, and InternalValue returns its input as is.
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
