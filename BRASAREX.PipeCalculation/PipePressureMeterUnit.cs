/*
 * Describes meters of water column as a pipe-pressure unit for the post-Soviet system, linked to
 * PipePressureQuantity. It divides the internal pressure by Conversions.G and by 1000 for display
 * and multiplies back on the way in. PipePressureFootUnit reuses the same division before turning
 * meters into feet.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.PipeCalculation
{
    class PipePressureMeterUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("cc3ed85e-8339-4e64-9f6f-056753e56cbb");
        public Guid Id => IdValue;

        public Guid QuantityId => PipePressureQuantity.IdValue;

        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish == false) return "Метр водного столба";
                else return "Meter of water column";
            }
        }

        public string UnitStr
        {
            get
            {
                if (IoC.LanguageIsEnglish == false) return "м вод ст";
                else return "mH2O";
            }
        }

        public double PriorityIndex => 1.0;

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
                // One decimal on display and three for storage, one fewer each than every other
                // pressure unit here.
                return new PhysicalQuantityUnitFormatting()
                {
                    DigitsAfterCommaForDisplay = 1,
                    DigitsAfterCommaForStorage = 3,
                    GroupDigits = true,
                };
            }
        }

        /// <summary>
        /// Example: an internal value of Conversions.G times 1000 displays as 1, and
        /// InternalValue(1) returns that product again.
        /// </summary>
        public double DisplayValue(double internalValue)
        {
            //Перевод в мвод ст (kg / s^2 / m)
            return internalValue / Conversions.G/ 1000;
        }

        public double InternalValue(double displayValue)
        {
            //Перевод в Па (kg / s^2 / m)
            return displayValue * Conversions.G * 1000;
        }
    }
}
