/*
 * Describes the kilowatt unit of fan power for the standard and post-Soviet unit systems. Its
 * conversions return the value unchanged, so the internal fan power value is in kilowatts, and the
 * other units of this quantity scale from it.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Киловатт
    /// </summary>
    public class FanPowerKiloWattUnit : IPhysicalQuantityUnit
    {
        public readonly static Guid IdValue = new Guid("8f87c866-8693-4952-a13c-a046f5533ce7");
        public Guid Id => IdValue;

        public Guid QuantityId => FanPowerQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Kilowatt" : "Киловатт";

        public string UnitStr => IoC.LanguageIsEnglish ? "kW" : "кВт";

        public double PriorityIndex => 1;
        
        /// <summary>
        /// An iterator, so each enumeration yields both system ids again, standard first.
        /// </summary>
        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get => new PhysicalQuantityUnitFormatting()
            {
                DigitsAfterCommaForDisplay = 1,
                DigitsAfterCommaForStorage = 2,
                GroupDigits = true
            };
        }

        /// <summary>
        /// Identity: internal 7.5 shows as 7.5 kW, and the default formatting asks for one digit
        /// after the comma.
        /// </summary>
        public double DisplayValue(double internalValue)
        {
            return internalValue;
        }

        public double InternalValue(double displayValue)
        {
            return displayValue;
        }
    }
}
