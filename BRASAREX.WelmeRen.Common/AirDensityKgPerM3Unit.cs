/*
 * Defines a kilogram-per-cubic-metre unit of the air density quantity. Its names follow the
 * interface language, and its values need no scaling. It belongs to two unit systems and carries
 * its own rounding defaults.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    public class AirDensityKgPerM3Unit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("9e90af3e-b0e5-42b9-ac8d-5ea16fe25858");

        public Guid Id { get => AirDensityKgPerM3Unit.IdValue; }

        public Guid QuantityId => AirDensityQuantity.IdValue;
        public string DisplayName =>
            !IoC.LanguageIsEnglish ?
            "Килограмм на метр кубический" :
            "Kilogram per cubic meter";

        public string UnitStr =>
            !IoC.LanguageIsEnglish ?
            "кг/м3" :
             "kg/m3";

        public double PriorityIndex => 1;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                // The iterator restarts on each enumeration, yielding both system ids in this
                // order.
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get
            {
                // A new object is built on every read, so a caller that edits the returned
                // settings changes only its own copy.
                return new PhysicalQuantityUnitFormatting()
                {
                    DigitsAfterCommaForDisplay = 2,
                    DigitsAfterCommaForStorage = 4,
                    GroupDigits = true
                };
            }
        }

        /// <summary>
        /// Identity conversion in both directions, so 1.2 stays 1.2 whether shown or stored.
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
