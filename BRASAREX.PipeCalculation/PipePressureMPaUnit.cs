/*
 * Describes the megapascal as the pipe-pressure unit of the standard system, linked to
 * PipePressureQuantity. DisplayValue divides the internal pressure by 1000000 and InternalValue
 * multiplies by the same factor, so the two stay exact inverses.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.PipeCalculation
{
    class PipePressureMPaUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("5bf9d135-f48c-47eb-8884-9bf90ec2f0b4");
        public Guid Id => IdValue;

        public Guid QuantityId => PipePressureQuantity.IdValue;

        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish == false) return "Мегапаскаль";
                else return "Megapascal";
            }
        }

        public string UnitStr
        {
            get
            {
                if (IoC.LanguageIsEnglish == false) return "МПа";
                else return "MPa";
            }
        }

        /// <summary>
        /// 2 is the largest PriorityIndex among the shown pressure units.
        /// </summary>
        public double PriorityIndex => 2;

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
                // Two decimals shown and four stored; two displayed decimals resolve steps of
                // 10000 in the internal value, since 0.01 times 1000000 is 10000.
                return new PhysicalQuantityUnitFormatting()
                {
                    DigitsAfterCommaForDisplay = 2,
                    DigitsAfterCommaForStorage = 4,
                    GroupDigits = true,
                };
            }
        }

        /// <summary>
        /// Example: 1500000 internal shows as 1.5 MPa.
        /// </summary>
        public double DisplayValue(double internalValue)
        {
            //Перевод в МПа (kg / s^2 / m)
            return internalValue / 1000000;
        }

        public double InternalValue(double displayValue)
        {
            //Перевод в Па (kg / s^2 / m)
            return displayValue * 1000000;
        }
    }
}
