/*
 * Defines measurement quantities for ventilation inputs and the units each can be entered and
 * shown in. Each quantity class holds a fixed Guid and a localized name. Each unit class points at
 * its quantity through QuantityId, lists the systems of units it belongs to, and supplies default
 * formatting plus two conversions. DisplayValue turns the stored internal number into the number
 * shown in that unit, and InternalValue reverses it, so the two must stay exact inverses for a
 * value to round-trip. A unit whose conversions return the input unchanged fixes the internal
 * scale of its quantity, and the other units of that quantity convert to and from it.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// This is the only unit here for EngineStayTimeQuantity, and its conversions pass values
    /// through, so stored stay times are seconds. It is listed under all three systems of units,
    /// while every other unit here is split between the metric systems and the imperial one.
    /// </summary>
    class EngineStayTimeSecondUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Kept static so other classes can name this unit without an instance, as units here name
        /// their quantity through QuantityId. The value must stay fixed and unique among units.
        /// </summary>
        public static readonly Guid IdValue = Guid.Parse("e90a845e-8350-402c-8cae-e1e8f80af6ef");
        public Guid Id => IdValue;

        /// <summary>
        /// Links the unit to its quantity by the quantity's static Guid rather than by an object
        /// reference.
        /// </summary>
        public Guid QuantityId => EngineStayTimeQuantity.IdValue;

        /// <summary>
        /// Evaluated on every read, so the returned text follows the current value of
        /// IoC.LanguageIsEnglish.
        /// </summary>
        public string DisplayName => IoC.LanguageIsEnglish ? "Second" : "Секунда";

        public string UnitStr => IoC.LanguageIsEnglish ? "s" : "с";

        public double PriorityIndex => 1.0;

        /// <summary>
        /// An iterator, so the Guids are produced lazily and a fresh sequence starts on each
        /// enumeration.
        /// </summary>
        public System.Collections.Generic.IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return PostSovietUnionSystemOfUnits.IdValue;
                yield return StandardSystemOfUnits.IdValue;
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// A new formatting object is built on every read, so changing a returned instance does not
        /// affect later reads. Seconds are shown and stored with no decimals.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting { DigitsAfterCommaForDisplay = 0, DigitsAfterCommaForStorage = 0, GroupDigits = true };

        /// <summary>
        /// Identity conversion: the internal value is already in seconds, so 90 stays 90.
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

    /// <summary>
    /// Holds only an Id and a localized name. Units attach to it by returning this IdValue from
    /// QuantityId.
    /// </summary>
    class EngineStayTimeQuantity : IPhysicalQuantity
    {
        public static readonly Guid IdValue = Guid.Parse("6a7b97b6-5e25-4b22-a0bc-6ffc2e7c569c");
        public Guid Id => IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Maximum time of stay engine in the camera" : "Максимальное время пребывания машины в камере";
    }

    /// <summary>
    /// Imperial-only unit for ExplosiveFumesQuantity. Its conversions treat the internal value as
    /// liters per kilogram, the scale that ExplosiveFumesLiterPerKgUnit passes through unchanged.
    /// </summary>
    class ExplosiveFumesFt3PerLbUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = Guid.Parse("e257ba23-5ab3-4ec1-a610-5b65161f4d48");
        public Guid Id => IdValue;

        public Guid QuantityId => ExplosiveFumesQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Cubic foot per pound" : "Кубический фут на фунт";

        public string UnitStr => IoC.LanguageIsEnglish ? "ft3/lb" : "фт3/ф";

        public double PriorityIndex => 1.0;

        public System.Collections.Generic.IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// One decimal is shown but two are stored, so stored values keep more precision than the
        /// display.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting { DigitsAfterCommaForDisplay = 1, DigitsAfterCommaForStorage = 2, GroupDigits = true };

        /// <summary>
        /// Divides by 1000 to turn liters into cubic meters and converts those to cubic feet. It
        /// then divides by the pounds in one kilogram to go from per kilogram to per pound. With
        /// the usual factors, 1 l/kg becomes 0.001 m3, about 0.0353 ft3 per kg, and then 0.0353 /
        /// 2.2046 ≈ 0.0160 ft3/lb.
        /// </summary>
        public double DisplayValue(double internalValue)
        {
            return Conversions.FromM3ToFt3(internalValue / 1000) / Conversions.FromKgToPounds(1);
        }

        /// <summary>
        /// Reverses DisplayValue step by step: cubic feet go to cubic meters, times 1000 gives
        /// liters, and dividing by the kilograms in one pound goes from per pound to per kilogram.
        /// About 0.0160 ft3/lb comes back to about 1 l/kg.
        /// </summary>
        public double InternalValue(double displayValue)
        {
            return Conversions.FromFt3ToM3(displayValue) * 1000 / Conversions.FromPoundsToKgs(1);
        }

    }

    /// <summary>
    /// Metric unit with pass-through conversions, so the internal scale of explosive fume emission
    /// is liters per kilogram.
    /// </summary>
    class ExplosiveFumesLiterPerKgUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = Guid.Parse("36468702-5893-4f71-9247-11da263b6dcd");
        public Guid Id => IdValue;

        public Guid QuantityId => ExplosiveFumesQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Liter per kilogram" : "Литр на килограмм";

        public string UnitStr => IoC.LanguageIsEnglish ? "l/kg" : "л/кг";

        public double PriorityIndex => 1.0;

        public System.Collections.Generic.IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return PostSovietUnionSystemOfUnits.IdValue;
                yield return StandardSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// Zero decimals are shown and two are stored.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting { DigitsAfterCommaForDisplay = 0, DigitsAfterCommaForStorage = 2, GroupDigits = true };

        public double DisplayValue(double internalValue)
        {
            return internalValue;
        }

        public double InternalValue(double displayValue)
        {
            return displayValue;
        }

    }

    /// <summary>
    /// Both fume units return this IdValue from QuantityId.
    /// </summary>
    class ExplosiveFumesQuantity : IPhysicalQuantity
    {
        public static readonly Guid IdValue = Guid.Parse("693a01b9-4c51-46a3-b53e-ad77ed4803eb");
        public Guid Id => IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Explosive fume emission" : "Газовость взрывчатого вещества";
    }

    /// <summary>
    /// Pass-through conversions make kilograms the internal scale for explosive mass.
    /// </summary>
    class ExplosiveMassKgUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = Guid.Parse("854a51ea-3bf9-4b89-81b2-6ddd829b3d55");
        public Guid Id => IdValue;

        public Guid QuantityId => ExplosiveMassQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Kilogram" : "Килограмм";

        public string UnitStr => IoC.LanguageIsEnglish ? "kg" : "кг";

        public double PriorityIndex => 1.0;

        public System.Collections.Generic.IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting { DigitsAfterCommaForDisplay = 1, DigitsAfterCommaForStorage = 2, GroupDigits = true };

        public double DisplayValue(double internalValue)
        {
            return internalValue;
        }

        public double InternalValue(double displayValue)
        {
            return displayValue;
        }

    }

    /// <summary>
    /// Imperial counterpart of ExplosiveMassKgUnit, with the same display and storage precision.
    /// </summary>
    class ExplosiveMassLbUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = Guid.Parse("2a3f8fb8-0c9f-47ee-be23-3271584a71d0");
        public Guid Id => IdValue;

        public Guid QuantityId => ExplosiveMassQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Pound" : "Фунт";

        public string UnitStr => IoC.LanguageIsEnglish ? "lb" : "ф";

        public double PriorityIndex => 1.0;

        public System.Collections.Generic.IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting { DigitsAfterCommaForDisplay = 1, DigitsAfterCommaForStorage = 2, GroupDigits = true };

        /// <summary>
        /// Converts kilograms to pounds. With the usual factor, 10 kg shows as about 22.05 lb.
        /// </summary>
        public double DisplayValue(double internalValue)
        {
            return Conversions.FromKgToPounds(internalValue);
        }

        /// <summary>
        /// Converts pounds back to kilograms, the inverse of DisplayValue.
        /// </summary>
        public double InternalValue(double displayValue)
        {
            return Conversions.FromPoundsToKgs(displayValue);
        }

    }

    class ExplosiveMassQuantity : IPhysicalQuantity
    {
        public static readonly Guid IdValue = Guid.Parse("b6cfe526-a33d-40a9-97f4-b8822a15f249");
        public Guid Id => IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Explosive mass" : "Масса взрывчатого вещества";
    }

    /// <summary>
    /// Gas content is a volume-per-volume ratio, so the number is the same in cubic feet per cubic
    /// foot and in cubic meters per cubic meter. Both gas content units pass values through
    /// unchanged and differ only in names and systems of units.
    /// </summary>
    class GasContentFt3PerFt3Unit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = Guid.Parse("62ff0b3d-8a40-45bf-a368-17c4c9e9950e");
        public Guid Id => IdValue;

        public Guid QuantityId => GasContentQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Cubic feet per cubic foot" : "Фут кубический на фут кубический";

        public string UnitStr => IoC.LanguageIsEnglish ? "ft3/ft3" : "фт3/фт3";

        public double PriorityIndex => 1.0;

        public System.Collections.Generic.IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// Two decimals are shown and four are stored, the same as the metric gas content unit.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting { DigitsAfterCommaForDisplay = 2, DigitsAfterCommaForStorage = 4, GroupDigits = true };

        public double DisplayValue(double internalValue)
        {
            return internalValue;
        }

        public double InternalValue(double displayValue)
        {
            return displayValue;
        }

    }
    /// <summary>
    /// Metric counterpart of GasContentFt3PerFt3Unit, listed under the standard and post-Soviet
    /// systems.
    /// </summary>
    class GasContentM3PerM3Unit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = Guid.Parse("4ebe8067-d0bf-4c11-b142-c5d1e100e7a0");
        public Guid Id => IdValue;

        public Guid QuantityId => GasContentQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Cubic meters per cubic meter" : "Метр кубический на метр кубический";

        public string UnitStr => IoC.LanguageIsEnglish ? "m3/m3" : "м3/м3";

        public double PriorityIndex => 1.0;

        public System.Collections.Generic.IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting { DigitsAfterCommaForDisplay = 2, DigitsAfterCommaForStorage = 4, GroupDigits = true };

        public double DisplayValue(double internalValue)
        {
            return internalValue;
        }

        public double InternalValue(double displayValue)
        {
            return displayValue;
        }

    }

    class GasContentQuantity : IPhysicalQuantity
    {
        public static readonly Guid IdValue = Guid.Parse("e9ecb6e2-b78b-4a6d-a516-79a98f89c865");
        public Guid Id => IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Gas content" : "Газоносность";
    }

    /// <summary>
    /// Converts from cubic meters per metric ton, the scale RelativeGasContentM3PerTonUnit passes
    /// through. This unit, the short-ton unit and the per-ton unit all report UnitStr "ft3/t", so
    /// UnitStr alone cannot tell them apart; Id and DisplayName can.
    /// </summary>
    class RelativeGasContentFt3PerLongTonUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = Guid.Parse("1cd881e7-93b4-4cc1-bd9f-eebc41b13b2b");
        public Guid Id => IdValue;

        public Guid QuantityId => RelativeGasContentQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Cubic feet per long ton" : "Фут кубический на английскую тонну";

        public string UnitStr => IoC.LanguageIsEnglish ? "ft3/t" : "фт3/т";

        public double PriorityIndex => 1.0;

        public System.Collections.Generic.IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting { DigitsAfterCommaForDisplay = 3, DigitsAfterCommaForStorage = 3, GroupDigits = true };

        /// <summary>
        /// Converts the volume from m3 to ft3. One long ton is 1.0160469088 metric tons, so the gas
        /// per long ton is larger by that factor. With the usual volume factor, 10 m3/t is about
        /// 353.15 ft3 per metric ton, or about 358.81 ft3 per long ton.
        /// </summary>
        public double DisplayValue(double internalValue)
        {
            //англ. тонна равна 1,0160469088 т
            return Conversions.FromM3ToFt3(internalValue) * 1.0160469088;
        }

        /// <summary>
        /// Inverse of DisplayValue: converts ft3 to m3, then divides out the long-ton factor.
        /// </summary>
        public double InternalValue(double displayValue)
        {
            return Conversions.FromFt3ToM3(displayValue) / 1.0160469088;
        }
    }

    /// <summary>
    /// Built like the long-ton unit but with the short-ton factor. One short ton is 0.90718474
    /// metric tons, so the gas per short ton is smaller.
    /// </summary>
    class RelativeGasContentFt3PerShortTonUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = Guid.Parse("d0458757-be79-4fb6-ae6d-462548e91cc2");
        public Guid Id => IdValue;

        public Guid QuantityId => RelativeGasContentQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Cubic feet per short ton" : "Фут кубический на американскую тонну";

        public string UnitStr => IoC.LanguageIsEnglish ? "ft3/t" : "фт3/т";

        /// <summary>
        /// 2.0 here, against 1.0 for the other relative gas content units. The short-ton-per-hour
        /// and ton-per-minute units use the same value.
        /// </summary>
        public double PriorityIndex { get => 2.0; }

        public System.Collections.Generic.IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting { DigitsAfterCommaForDisplay = 3, DigitsAfterCommaForStorage = 3, GroupDigits = true };

        /// <summary>
        /// Example: 10 m3/t is about 353.15 ft3 per metric ton, and × 0.90718474 gives about 320.37
        /// ft3 per short ton.
        /// </summary>
        public double DisplayValue(double internalValue)
        {
            // Amer тонна равна 0.90718474 т
            return Conversions.FromM3ToFt3(internalValue) * 0.90718474;
        }

        /// <summary>
        /// Inverse: converts ft3 to m3, then divides out the short-ton factor.
        /// </summary>
        public double InternalValue(double displayValue)
        {
            return Conversions.FromFt3ToM3(displayValue) / 0.90718474;
        }

    }
    /// <summary>
    /// Imperial volume per metric ton. Only the volume is converted, because the mass denominator
    /// already matches the internal per-ton scale.
    /// </summary>
    class RelativeGasContentFt3PerTonUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = Guid.Parse("56a1d3a8-5072-4905-8973-7360caeccd63");
        public Guid Id => IdValue;

        public Guid QuantityId => RelativeGasContentQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Cubic feet per ton" : "Фут кубический на тонну";

        public string UnitStr => IoC.LanguageIsEnglish ? "ft3/t" : "фт3/т";

        public double PriorityIndex => 1.0;

        public System.Collections.Generic.IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting { DigitsAfterCommaForDisplay = 3, DigitsAfterCommaForStorage = 3, GroupDigits = true };

        public double DisplayValue(double internalValue)
        {
            return Conversions.FromM3ToFt3(internalValue);
        }

        public double InternalValue(double displayValue)
        {
            return Conversions.FromFt3ToM3(displayValue);
        }
    }
    /// <summary>
    /// Pass-through conversions make cubic meters per metric ton the internal scale that the three
    /// ft3 units convert from.
    /// </summary>
    class RelativeGasContentM3PerTonUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = Guid.Parse("f5b1e692-39de-40a6-b91d-57ea9cf7830f");
        public Guid Id => IdValue;

        public Guid QuantityId => RelativeGasContentQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Cubic meters per ton" : "Метр кубический на тонну";

        public string UnitStr => IoC.LanguageIsEnglish ? "m3/t" : "м3/т";

        public double PriorityIndex => 1.0;

        public System.Collections.Generic.IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// Four decimals are used for both display and storage.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting { DigitsAfterCommaForDisplay = 4, DigitsAfterCommaForStorage = 4, GroupDigits = true };

        public double DisplayValue(double internalValue)
        {
            return internalValue;
        }

        public double InternalValue(double displayValue)
        {
            return displayValue;
        }
    }

    class RelativeGasContentQuantity : IPhysicalQuantity
    {
        public static readonly Guid IdValue = Guid.Parse("11a68f15-dd8d-4970-b9d7-c215d1e9d6e3");
        public Guid Id => IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Relative gas content" : "Относительная газообильность";
    }

    /// <summary>
    /// Converts from metric tons per hour, the scale that LoadingPerformanceTonPerHourUnit passes
    /// through. It shares UnitStr "t/h" with the short-ton and metric-ton units.
    /// </summary>
    class LoadingPerformanceLongTonPerHourUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = Guid.Parse("8927e830-53c7-470e-97a6-ea8f4bb7d4fd");
        public Guid Id => IdValue;

        public Guid QuantityId => LoadingPerformanceQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Long tons per hour" : "Английские тонны в час";

        public string UnitStr => IoC.LanguageIsEnglish ? "t/h" : "т/ч";

        public double PriorityIndex => 1.0;

        public System.Collections.Generic.IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting { DigitsAfterCommaForDisplay = 1, DigitsAfterCommaForStorage = 3, GroupDigits = true };

        /// <summary>
        /// A long ton is heavier than a metric ton, so fewer long tons move per hour: 100 t/h shows
        /// as 100 / 1.0160469088 ≈ 98.42.
        /// </summary>
        public double DisplayValue(double internalValue)
        {
            //англ. тонна равна 1,0160469088 т
            return internalValue / 1.0160469088;
        }

        /// <summary>
        /// Inverse: multiplies back by the long-ton factor.
        /// </summary>
        public double InternalValue(double displayValue)
        {
            return displayValue * 1.0160469088;
        }
    }

    class LoadingPerformanceQuantity : IPhysicalQuantity
    {
        public static readonly Guid IdValue = Guid.Parse("ec55d831-73ab-4e66-83ec-ed42447d54f7");
        public Guid Id => IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Loading and hauling performance" : "Производительность погрузочно-разгрузочных работ";
    }

    /// <summary>
    /// Uses the same "t/h" symbol as the long-ton and metric-ton units, so only Id, DisplayName and
    /// PriorityIndex distinguish it.
    /// </summary>
    class LoadingPerformanceShortTonPerHourUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = Guid.Parse("f6679361-b80b-4eb6-9090-710eb2a6ca25");
        public Guid Id => IdValue;

        public Guid QuantityId => LoadingPerformanceQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Short tons per hour" : "Американские тонны в час";

        public string UnitStr => IoC.LanguageIsEnglish ? "t/h" : "т/ч";

        public double PriorityIndex => 2.0;

        public System.Collections.Generic.IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting { DigitsAfterCommaForDisplay = 1, DigitsAfterCommaForStorage = 3, GroupDigits = true };

        /// <summary>
        /// Dividing by 0.90718474 gives more short tons than metric tons: 100 t/h shows as about
        /// 110.23.
        /// </summary>
        public double DisplayValue(double internalValue)
        {
            //амер. тонна равна 0,90718474 т
            return internalValue / 0.90718474;
        }

        public double InternalValue(double displayValue)
        {
            return displayValue * 0.90718474;
        }
    }

    /// <summary>
    /// Pass-through unit that fixes metric tons per hour as the internal scale for loading
    /// performance.
    /// </summary>
    class LoadingPerformanceTonPerHourUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = Guid.Parse("04bc7267-9321-46e5-ab4b-1d282310d677");
        public Guid Id => IdValue;

        public Guid QuantityId => LoadingPerformanceQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Metric tons per hour" : "Тонны в час";

        public string UnitStr => IoC.LanguageIsEnglish ? "t/h" : "т/ч";

        public double PriorityIndex => 1.0;

        public System.Collections.Generic.IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting { DigitsAfterCommaForDisplay = 1, DigitsAfterCommaForStorage = 3, GroupDigits = true };

        public double DisplayValue(double internalValue)
        {
            return internalValue;
        }

        public double InternalValue(double displayValue)
        {
            return displayValue;
        }
    }

    /// <summary>
    /// Same internal per-hour value, shown per minute for the metric systems.
    /// </summary>
    class LoadingPerformanceTonPerMinuteUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = Guid.Parse("e0ce6e6f-d6b5-45d0-a187-2da68b45c871");
        public Guid Id => IdValue;

        public Guid QuantityId => LoadingPerformanceQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Metric tons per minute" : "Тонны в минуту";

        public string UnitStr => IoC.LanguageIsEnglish ? "t/min" : "т/мин";

        public double PriorityIndex => 2.0;

        public System.Collections.Generic.IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// Five stored decimals keep the small values produced by dividing by 60. For example, 1
        /// t/h is 0.016666… t/min, which two display decimals would show as 0.02.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting { DigitsAfterCommaForDisplay = 2, DigitsAfterCommaForStorage = 5, GroupDigits = true };

        /// <summary>
        /// The internal value is per hour, so dividing by 60 minutes gives the rate per minute: 120
        /// t/h shows as 2 t/min.
        /// </summary>
        public double DisplayValue(double internalValue)
        {
            return internalValue / 60;
        }

        /// <summary>
        /// Inverse: multiplies by 60 to turn the per-minute rate back into a per-hour rate.
        /// </summary>
        public double InternalValue(double displayValue)
        {
            return displayValue * 60;
        }
    }

    /// <summary>
    /// Only the length is converted and the minute is kept, so the internal value is meters per
    /// minute.
    /// </summary>
    class MinerSpeedFeetPerMinuteUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = Guid.Parse("b321be2e-af46-4936-aa63-681d87fdc2cc");
        public Guid Id => IdValue;

        public Guid QuantityId => MinerSpeedQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Feet per minute" : "Фут в минуту";

        public string UnitStr => IoC.LanguageIsEnglish ? "ft/min" : "фт/мин";

        public double PriorityIndex => 1.0;

        public System.Collections.Generic.IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting { DigitsAfterCommaForDisplay = 1, DigitsAfterCommaForStorage = 3, GroupDigits = true };

        /// <summary>
        /// With the usual 0.3048 m per foot, 10 m/min shows as about 32.81 ft/min.
        /// </summary>
        public double DisplayValue(double internalValue)
        {
            return Conversions.FromMetersToFeet(internalValue);
        }

        /// <summary>
        /// Converts feet back to meters, the inverse of DisplayValue.
        /// </summary>
        public double InternalValue(double displayValue)
        {
            return Conversions.FromFeetToMeters(displayValue);
        }
    }
}
