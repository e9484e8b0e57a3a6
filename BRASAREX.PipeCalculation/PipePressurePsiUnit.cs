/*
 * Describes pounds per square inch as a pipe-pressure unit in the imperial system, linked to
 * PipePressureQuantity. Both methods use the single factor 6894.757, dividing on the way to the
 * display and multiplying on the way back.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.PipeCalculation
{
    class PipePressurePsiUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("c2263527-9339-49b2-9357-93ff7aa50be9");
        public Guid Id => IdValue;

        public Guid QuantityId => PipePressureQuantity.IdValue;

        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish == false) return "Фунт-сила на квадратный дюйм";
                else return "Pounds per square inch";
            }
        }

        public string UnitStr
        {
            get
            {
                if (IoC.LanguageIsEnglish == false) return "ф/м2";
                else return "psi";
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
                // Two decimals shown and four stored, like the bar and megapascal units.
                return new PhysicalQuantityUnitFormatting()
                {
                    DigitsAfterCommaForDisplay = 2,
                    DigitsAfterCommaForStorage = 4,
                    GroupDigits = true,
                };
            }
        }

        /// <summary>
        /// Example: an internal 68947.57 gives 10 psi, and InternalValue(10) gives 68947.57 again.
        /// </summary>
        public double DisplayValue(double internalValue)
        {
            //Перевод в фунта на дюйм kg / s^2 / m
            return internalValue / 6894.757;
        }

        public double InternalValue(double displayValue)
        {
            //Перевод в Па kg / s^2 / m
            return displayValue * 6894.757;
        }
    }
}
