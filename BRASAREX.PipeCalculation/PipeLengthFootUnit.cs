/*
 * Describes the foot as a pipe-length unit in the imperial system, linked to PipeLengthQuantity.
 * Conversions go through Conversions.FromMetersToFeet and FromFeetToMeters, so the internal value
 * is in meters. PipeLengthMeterUnit shows that same meter value without change.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.PipeCalculation
{
    /// <summary>
    /// Declared without an access modifier, so the class is internal to its assembly, unlike the
    /// public hydraulic-resistance units.
    /// </summary>
    class PipeLengthFootUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("d418a61b-a721-4239-ad07-4357dee62786");
        public Guid Id => IdValue;

        public Guid QuantityId => PipeLengthQuantity.IdValue;

        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish == false) return "Фут";
                else return "Foot";
            }
        }

        public string UnitStr
        {
            get
            {
                if (IoC.LanguageIsEnglish == false) return "фт";
                else return "ft";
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
                // Shows whole feet but asks for two decimals in storage, so display is coarser
                // than storage.
                return new PhysicalQuantityUnitFormatting()
                {
                    DigitsAfterCommaForDisplay = 0,
                    DigitsAfterCommaForStorage = 2,
                    GroupDigits = true,
                };
            }
        }

        /// <summary>
        /// Takes the internal value in meters and returns feet; InternalValue below applies the
        /// reverse conversion.
        /// </summary>
        public double DisplayValue(double internalValue)
        {
            //Перевод в фут
            return Conversions.FromMetersToFeet(internalValue);
        }

        public double InternalValue(double displayValue)
        {
            //Перевод в м
            return Conversions.FromFeetToMeters(displayValue);
        }
    }
}
