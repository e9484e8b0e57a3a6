/*
 * Describes the technical atmosphere as a pipe-pressure unit for the post-Soviet system, linked to
 * PipePressureQuantity. DisplayValue divides the internal pressure by 98066.5 and InternalValue
 * multiplies by it, so the two are inverses.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.PipeCalculation
{
    class PipePressureTechnicalAtmosphereUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("f7e55dc9-c367-4dea-807c-7b8455fb2dd4");
        public Guid Id => IdValue;

        public Guid QuantityId => PipePressureQuantity.IdValue;

        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish == false) return "Техническая атмосфера" ;
                else return "Technical atmosphere";
            }
        }

        public string UnitStr
        {
            get
            {
                if (IoC.LanguageIsEnglish == false) return "ат";
                else return "at";
            }
        }

        /// <summary>
        /// Priority 0 sits below the 1.0 of the meter-of-water-column unit in the same system and
        /// above the bar's -1.
        /// </summary>
        public double PriorityIndex => 0;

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
                // Same formatting as the bar and psi units: two decimals displayed and four
                // stored.
                return new PhysicalQuantityUnitFormatting()
                {
                    DigitsAfterCommaForDisplay = 2,
                    DigitsAfterCommaForStorage = 4,
                    GroupDigits = true,
                };
            }
        }

        /// <summary>
        /// Example: 196133 internal shows as 2 at, and InternalValue(2) returns 196133.
        /// </summary>
        public double DisplayValue(double internalValue)
        {
            //Перевод в Технические атмосферы (kg / s^2 / m)
            return internalValue / 98066.5;
        }

        public double InternalValue(double displayValue)
        {
            //Перевод в Па (kg / s^2 / m)
            return displayValue * 98066.5;
        }
    }
}
