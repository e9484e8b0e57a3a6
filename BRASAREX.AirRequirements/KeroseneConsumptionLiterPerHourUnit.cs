/*
 * Describes liter per hour as a display unit of the kerosene consumption quantity, offered in the
 * standard and post-Soviet systems. Its conversion is the identity, so the internal value is
 * itself in liters per hour and no scaling is applied in either direction. The class is internal,
 * so it can be reached only from inside this assembly.
 */
using System;
using System.Collections.Generic;

using BRASAREX.AirRequirements;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirRequirements.Units.Dalnora.Gas_reservoirs;

namespace BRASAREX.AirRequirements
{
    internal sealed class KeroseneConsumptionLiterPerHourUnit : IPhysicalQuantityUnit
    {
        #region IPhysicalQuantitySingleUnit Pattern

        public readonly static Guid IdValue = new Guid("6dd7472a-0e4b-4751-9e24-66b44bd6f884");
        public Guid Id => IdValue;

        public Guid QuantityId => KeroseneConsumptionQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Liter per hour" : "Литр в час";
        public string UnitStr => IoC.LanguageIsEnglish ? "liter/hour" : "л/час";

        public double PriorityIndex => 1;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// A new formatting object is built on every read, so a caller that changes it does not
        /// affect other callers.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting { DigitsAfterCommaForDisplay = 2, DigitsAfterCommaForStorage = 3, GroupDigits = true };

        public double DisplayValue(double internalValue) => internalValue;

        public double InternalValue(double displayValue) => displayValue;
        #endregion
    }
}
