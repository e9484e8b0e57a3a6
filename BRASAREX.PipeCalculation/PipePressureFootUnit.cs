/*
 * Describes feet of water column as a pipe-pressure unit in the imperial system, linked to
 * PipePressureQuantity. It chains two conversions. First it turns pressure into meters of water
 * column by dividing by Conversions.G and 1000, as PipePressureMeterUnit does. Then it turns that
 * length from meters into feet through Conversions.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.PipeCalculation
{
    class PipePressureFootUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("56607717-e297-4eab-bbb1-7bb24bc3dc50");
        public Guid Id => IdValue;

        public Guid QuantityId => PipePressureQuantity.IdValue;

        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish == false) return "Фут водного столба";
                else return "Foot of water column";
            }
        }

        public string UnitStr
        {
            get
            {
                if (IoC.LanguageIsEnglish == false) return "фт вод ст";
                else return "ftH2O";
            }
        }

        /// <summary>
        /// Priority 0 is below the psi unit's 1 and above the bar's -1, the other pressure units in
        /// the imperial system.
        /// </summary>
        public double PriorityIndex => 0;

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
                return new PhysicalQuantityUnitFormatting()
                {
                    DigitsAfterCommaForDisplay = 2,
                    DigitsAfterCommaForStorage = 4,
                    GroupDigits = true,
                };
            }
        }

        /// <summary>
        /// Example: a pressure equal to Conversions.G times 1000 is one meter of head, which
        /// FromMetersToFeet then turns into feet.
        /// </summary>
        public double DisplayValue(double internalValue)
        {
            //Перевод в фт вод ст (kg / s^2 / m)
            return Conversions.FromMetersToFeet(internalValue / Conversions.G / 1000);
        }

        /// <summary>
        /// Mirrors DisplayValue: scales by Conversions.G and 1000, then applies FromFeetToMeters,
        /// so a displayed 1 ft maps back to the pressure of one foot of head.
        /// </summary>
        public double InternalValue(double displayValue)
        {
            //Перевод в Па (kg / s^2 / m)
            return Conversions.FromFeetToMeters(displayValue * Conversions.G * 1000);
        }
    }
}
