/*
 * Describes the megawatt unit of fire heat emission power. QuantityId ties it to that quantity,
 * and SystemOfUnitsIds offers it in both the standard and the post-Soviet systems of units. Its
 * display name and symbol follow the current UI language.
 */
using System;
using BRASAREX.WelmeRen.Common;

// ReSharper disable once CheckNamespace
namespace BRASAREX.Heat
{
    public class FireHeatEmissionPowerMWattUnit : BRASAREX.WelmeRen.Common.IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("a0e67e88-d7cb-45f0-89fe-7e7d9b61410e");
        public Guid Id => IdValue;

        public Guid QuantityId => FireHeatEmissionPowerQuantity.IdValue;
        public string DisplayName => BRASAREX.WelmeRen.Common.IoC.LanguageIsEnglish ? "MegaWatt" : "МегаВатт";

        public string UnitStr => BRASAREX.WelmeRen.Common.IoC.LanguageIsEnglish ? "MW" : "MВт";

        public double PriorityIndex => 1;

        public System.Collections.Generic.IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// Each read creates a new formatting object: no decimal places on display, two in storage,
        /// and digit grouping turned on.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting =>
            new PhysicalQuantityUnitFormatting
            {
                DigitsAfterCommaForDisplay = 0, DigitsAfterCommaForStorage = 2, GroupDigits = true
            };

        /// <summary>
        /// Display and internal values are the same, so internal values of this quantity are in
        /// megawatts and both conversions return their input unchanged.
        /// </summary>
        public double DisplayValue(double internalValue) => internalValue;
        public double InternalValue(double displayValue) => displayValue;
    }
}
