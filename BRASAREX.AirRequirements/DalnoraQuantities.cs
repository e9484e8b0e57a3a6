/*
 * Registers the Dalnora method's physical quantities and the units that go with them. A quantity
 * is a Guid with a localized name. A unit points at its quantity through QuantityId, lists the
 * systems of units it belongs to, and supplies display formatting and conversions. Both units here
 * are cubic meters per ton with identity conversions, so the number shown equals the number
 * stored.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements.Units.Dalnora.Gas_reservoirs
{
    /// <summary>
    /// Газоносность пласта (м3/т)
    /// </summary>
    internal class GasReservoirsQuantity : IPhysicalQuantity
    {
        /// <summary>
        /// A fixed id, so units and stored values can refer to this quantity.
        /// </summary>
        public static readonly Guid IdValue = new Guid("e5a70b18-2e43-4c2d-baf7-cb48f1a69005");

        public Guid Id => IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Gas content of the layer" : "Газоносность пласта";
    }

    /// <summary>
    /// Кубический метр на тонну
    /// </summary>
    internal sealed class GasReservoirsM3PerTonUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("9e29b758-8e36-47bd-bfb2-38f112b67a59");
        public Guid Id => IdValue;

        /// <summary>
        /// Links the unit to gas content; VolumeWeightOfBrokenRockMassM3PerTonUnit uses the same
        /// texts for a different quantity.
        /// </summary>
        public Guid QuantityId => GasReservoirsQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Cubic meter per ton" : "Кубический метр на тонну";
        public string UnitStr => IoC.LanguageIsEnglish ? "m3/t" : "м3/т";

        public double PriorityIndex => 1;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return StandardSystemOfUnits.IdValue;
                // Yielded lazily; the unit belongs to both the standard and the post-Soviet system
                // of units.
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// Builds a new formatting object on every read: two decimals for display and four for
        /// storage.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting { DigitsAfterCommaForDisplay = 2, DigitsAfterCommaForStorage = 4, GroupDigits = true };

        /// <summary>
        /// Identity in both directions, so 8.5 m3/t is kept as 8.5.
        /// </summary>
        public double DisplayValue(double internalValue) => internalValue;

        public double InternalValue(double displayValue) => displayValue;
    }

    /// <summary>
    /// Расход керосина (л/ч)
    /// </summary>
    internal class KeroseneConsumptionQuantity : IPhysicalQuantity
    {
        public static readonly Guid IdValue = new Guid("0c24a64b-21ca-48d4-8f90-95e7adc617f2");

        public Guid Id => IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Kerosene consumption" : "Расход керосина";
    }
}

namespace BRASAREX.AirRequirements.Units.Dalnora.OutputPower
{
    /// <summary>
    /// Выходная мощность
    /// </summary>
    public class OutputPowerQuantity : IPhysicalQuantity
    {
        /// <summary>
        /// Public, unlike the gas quantities, and given no unit in this file.
        /// </summary>
        public static readonly Guid IdValue = new Guid("27212a9d-b903-44a0-b002-7ee9c7a01265");

        public Guid Id => IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Output power" : "Выходная мощность";
    }
}

namespace BRASAREX.AirRequirements.Units.Dalnora.Volume
{
    /// <summary>
    /// Объем отбитой горной массы (м3)
    /// </summary>
    public class BrokenRockMassQuantity : IPhysicalQuantity
    {
        public static readonly Guid IdValue = new Guid("34867d51-84a1-4ac2-9bf2-3b7982d3d953");

        public Guid Id => IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Volume of broken rock mass" : "Объем отбитой горной массы";
    }

    /// <summary>
    /// Объемный вес отбитой горной массы (м3/т)
    /// </summary>
    public class VolumeWeightOfBrokenRockMassQuantity : IPhysicalQuantity
    {
        public static readonly Guid IdValue = new Guid("9a2d1873-7e26-4235-b917-a23e37f8f5b4");

        public Guid Id => IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Volume weight of broken rock mass" : "Объемный вес отбитой горной массы";
    }
}

namespace BRASAREX.AirRequirements
{
    using BRASAREX.AirRequirements.Units.Dalnora.Volume;

    /// <summary>
    /// Кубический метр на тонну
    /// </summary>
    internal sealed class VolumeWeightOfBrokenRockMassM3PerTonUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("1bdff2d1-bda8-4137-8c82-9fb3d3938127");
        public Guid Id => IdValue;

        /// <summary>
        /// Ties this unit to the broken rock mass volume weight, a quantity that comes from the
        /// Volume namespace imported above.
        /// </summary>
        public Guid QuantityId => VolumeWeightOfBrokenRockMassQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Cubic meter per ton" : "Кубический метр на тонну";
        public string UnitStr => IoC.LanguageIsEnglish ? "m3/t" : "м3/т";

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
        /// Three decimals for display, one more than the gas content unit, and four for storage.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting { DigitsAfterCommaForDisplay = 3, DigitsAfterCommaForStorage = 4, GroupDigits = true };

        public double DisplayValue(double internalValue) => internalValue;

        /// <summary>
        /// No conversion, as with the gas content unit.
        /// </summary>
        public double InternalValue(double displayValue) => displayValue;
    }
}
