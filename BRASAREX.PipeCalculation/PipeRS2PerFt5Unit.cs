/*
 * Describes s2/ft5 as the pipe-resistance unit of the imperial system, linked to PipeRQuantity.
 * DisplayValue first does what PipeRS2PerM5Unit does, dividing by 1000 and Conversions.G. It then
 * multiplies by Conversions.MetersPerFoot to the fifth power to move from a per-meter-to-the-fifth
 * figure to a per-foot-to-the-fifth one. InternalValue undoes these steps in reverse.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.PipeCalculation
{
    class PipeRS2PerFt5Unit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("40087813-710d-4e83-9dae-3de1df8d45fa");
        public Guid Id => IdValue;

        public Guid QuantityId => PipeRQuantity.IdValue;

        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish == false) return "Секунда в квадрате на фут в пятой";
                else return "Square second per foot in the fifth degree";
            }
        }

        public string UnitStr
        {
            get
            {
                if (IoC.LanguageIsEnglish == false) return "s2/фт5";
                else return "s2/ft5";
            }
        }

        public double PriorityIndex => 1;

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
                // Three decimals displayed and five stored, more than the s2/m5 unit's one and
                // three.
                return new PhysicalQuantityUnitFormatting()
                {
                    DigitsAfterCommaForDisplay = 3,
                    DigitsAfterCommaForStorage = 5,
                    GroupDigits = true,
                };
            }
        }

        /// <summary>
        /// Example: an internal value of 1000 times Conversions.G is 1 s2/m5, which this method
        /// turns into Conversions.MetersPerFoot to the fifth power, in s2/ft5.
        /// </summary>
        public double DisplayValue(double internalValue)
        {
            //Перевод в с2/фт5 (kg / s^2 / m)
            return internalValue / 1000 / Conversions.G * Math.Pow(Conversions.MetersPerFoot, 5);
        }

        /// <summary>
        /// Divides by the same fifth power that DisplayValue multiplies by, so
        /// InternalValue(DisplayValue(x)) returns x up to rounding.
        /// </summary>
        public double InternalValue(double displayValue)
        {
            //Перевод в с2/м5 (kg / s^2 / m)
            return displayValue * 1000 * Conversions.G / Math.Pow(Conversions.MetersPerFoot, 5);
        }
    }
}
