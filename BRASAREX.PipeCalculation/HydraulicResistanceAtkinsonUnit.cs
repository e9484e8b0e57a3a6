/*
 * Describes the Atkinson unit of hydraulic resistance for the imperial system and converts values
 * between internal and displayed form. QuantityId ties it to PipeHydraulicRQuantity. DisplayValue
 * and InternalValue are exact inverses built from Conversions.G and the factor 16.747, so a value
 * sent to the display and read back is unchanged apart from floating-point rounding.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.PipeCalculation
{
    public class HydraulicResistanceAtkinsonUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Every instance returns this same identifier through Id, so changing the literal gives
        /// the unit a new identity.
        /// </summary>
        public static readonly Guid IdValue = new Guid("ae800292-f40b-423a-b6db-aff6823f6362");
        public Guid Id => IdValue;

        public Guid QuantityId => PipeHydraulicRQuantity.IdValue;

        public string DisplayName 
        {
            get
            {
                if (IoC.LanguageIsEnglish == false) return "Аткинсон";
                else return "Atkinson";
            }
        }

        public string UnitStr 
        {
            get
            {
                return "Atk";
            }
        }

        public double PriorityIndex => 0.5;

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
                // A new formatting object is built on each read, so a caller that changes it does
                // not alter the defaults seen by later reads.
                return new PhysicalQuantityUnitFormatting()
                {
                    DigitsAfterCommaForDisplay = 2,
                    DigitsAfterCommaForStorage = 5,
                    MaxNonZeroDigitsAfterComma = 2,
                    RoundLargeValuesToInteger = true,
                    LargeValue = 10,
                    EqualToZeroValue = 0.001,
                    GroupDigits = true,
                };
            }
        }

        /// <summary>
        /// Multiplies by both factors: an internal value of 1 displays as Conversions.G times
        /// 16.747, and InternalValue divides by the same two factors to get 1 back.
        /// </summary>
        public double DisplayValue(double internalValue)
        {
            //Перевод в Атк (mf * hg)
            return internalValue * Conversions.G * 16.747;
        }

        public double InternalValue(double displayValue)
        {
            //Перевод в с2/м5
            return displayValue / Conversions.G / 16.747;
        }
    }
}
