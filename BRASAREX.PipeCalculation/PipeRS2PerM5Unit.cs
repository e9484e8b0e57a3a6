/*
 * Describes s2/m5 as the pipe-resistance unit of the post-Soviet system, linked to PipeRQuantity.
 * DisplayValue divides the internal value by 1000 and by Conversions.G, and InternalValue
 * multiplies by both. PipeRS2PerFt5Unit builds its conversion on the same two steps.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.PipeCalculation
{
    class PipeRS2PerM5Unit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("0573aa4a-e8f2-4992-990e-733b9aa7642e");
        public Guid Id => IdValue;

        public Guid QuantityId => PipeRQuantity.IdValue;

        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish == false) return "Секунда в квадрате на метр в пятой";
                else return "Square second per meter in the fifth degree"; 
            }
        }

        public string UnitStr
        {
            get
            {
                if (IoC.LanguageIsEnglish == false) return "с2/м5";
                else return "s2/m5";
            }
        }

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
                // One decimal shown and three stored, fewer than the s2/ft5 unit.
                return new PhysicalQuantityUnitFormatting()
                {
                    DigitsAfterCommaForDisplay = 1,
                    DigitsAfterCommaForStorage = 3,
                    GroupDigits = true,
                };
            }
        }

        /// <summary>
        /// Example: internal 1000 times Conversions.G shows as 1 s2/m5, and InternalValue(1) gives
        /// that product back, since the two factors are applied in reverse.
        /// </summary>
        public double DisplayValue(double internalValue)
        {
            //Перевод в с2/м5 (kg / s^2 / m)
            return internalValue / 1000/ Conversions.G;
        }

        public double InternalValue(double displayValue)
        {
            //Перевод в с2/м5 (kg / s^2 / m)
            return displayValue * 1000 * Conversions.G;
        }
    }
}
