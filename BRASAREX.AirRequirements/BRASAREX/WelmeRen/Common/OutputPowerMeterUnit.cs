/*
 * Describes the meter as a unit of OutputPowerQuantity, listed in both the post-Soviet and the
 * standard system of units. Its conversions are identity functions, so the displayed value and the
 * stored value are the same number. The unit name and symbol switch between English and Russian on
 * IoC.LanguageIsEnglish, and a new formatting object is built on each read with 2 digits shown and
 * 4 stored.
 */
using BRASAREX.AirRequirements.Units.Dalnora.OutputPower;

namespace BRASAREX.WelmeRen.Common
{
    using System;
    using System.Collections.Generic;
    using BRASAREX.AirRequirements;

    public class OutputPowerMeterUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// A fixed Guid, so the unit keeps the same identity across runs. Id returns it.
        /// </summary>
        public static readonly Guid IdValue = new Guid("9803bcba-89cd-432d-9ab7-0e6f26e0fc6c");

        public Guid Id { get { return IdValue; } }

        public Guid QuantityId { get { return OutputPowerQuantity.IdValue; } }

        public string DisplayName { get { return IoC.LanguageIsEnglish ? "Meter" : "Метр"; } }

        public string UnitStr { get { return IoC.LanguageIsEnglish ? "m" : "м"; } }

        public double PriorityIndex { get { return 1; } }

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return PostSovietUnionSystemOfUnits.IdValue;
                yield return StandardSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get
            {
                // A new instance is returned on each read, so a caller changing it does not affect
                // later reads.
                return new PhysicalQuantityUnitFormatting { DigitsAfterCommaForDisplay = 2, DigitsAfterCommaForStorage = 4, GroupDigits = true };
            }
        }

        public double DisplayValue(double internalValue)
        {
            // Both directions return their input unchanged, for example 3.5 stays 3.5.
            return internalValue;
        }

        public double InternalValue(double displayValue)
        {
            return displayValue;
        }
    }
}
