/*
 * Describes the bar as a pipe-pressure unit offered in both the post-Soviet and imperial systems
 * and linked to PipePressureQuantity. The two conversion methods scale by 100000 in opposite
 * directions, which keeps them exact inverses.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.PipeCalculation
{
    class PipePressureBarUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("d1ba8b25-c435-4848-94e6-07af53a5831c");
        public Guid Id => IdValue;

        public Guid QuantityId => PipePressureQuantity.IdValue;

        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish == false) return "Бар";
                else return "Bar";
            }
        }

        public string UnitStr
        {
            get
            {
                if (IoC.LanguageIsEnglish == false) return "бар";
                else return "bar";
            }
        }

        /// <summary>
        /// Priority -1 is the lowest among the pressure units here; the megapascal unit has the
        /// highest at 2.
        /// </summary>
        public double PriorityIndex => -1;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return PostSovietUnionSystemOfUnits.IdValue;
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get
            {
                return new PhysicalQuantityUnitFormatting()
                {
                    DigitsAfterCommaForDisplay = 2,
                    DigitsAfterCommaForStorage = 4,
                    GroupDigits = true,
                };
            }
        }

        /// <summary>
        /// Example: 250000 internal gives 2.5 bar, and InternalValue(2.5) restores 250000.
        /// </summary>
        public double DisplayValue(double internalValue)
        {
            //Перевод в Bar ati (kg / s^2 / m)
            return internalValue / 100000;
        }

        public double InternalValue(double displayValue)
        {
            //Перевод в Па (kg / s^2 / m)
            return displayValue * 100000;
        }
    }
}
