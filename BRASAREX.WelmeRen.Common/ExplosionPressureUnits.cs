/*
 * Defines the explosion-pressure quantity and eight units for it. Each DisplayValue first
 * multiplies the internal value by 1000 twice and then applies its own factor, so one internal
 * unit is 1,000,000 Pa, the figure the Pascal unit shows with no further factor. Each
 * InternalValue undoes those steps in reverse order. Every unit lists the same three systems of
 * units, and PriorityIndex gives each a distinct value, from 8 for Pascal down to 1 for the
 * standard atmosphere. No conversion has an offset, so zero maps to zero and the sign of a value
 * is kept.
 */
using System;
using System.Collections.Generic;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.WelmeRen.Common {
    /// <summary>
    /// Pascal is the base the other pressure units here divide into: each takes the same pascal
    /// figure and divides it by its own size in pascals, or by Conversions.G for the water-column
    /// units.
    /// </summary>
    public class ExplosionPressurePascalUnit: IPhysicalQuantityUnit {
        public static readonly Guid IdValue = new Guid("96be509a-aa65-4e6e-9a9a-b067c0c69b06");

        public System.Guid Id {
            get {
                return IdValue;
            }
        }

        public Guid QuantityId {
            get {
                return ExplosionPressureQuantity.IdValue;
            }
        }

        public string DisplayName {
            get {
                return IoC.LanguageIsEnglish ? "Pascal" : "Паскаль";
            }
        }

        public string UnitStr {
            get {
                return IoC.LanguageIsEnglish ? "Pa" : "Па";
            }
        }

        /// <summary>
        /// The highest PriorityIndex among the eight pressure units here, which use each value from
        /// 1 to 8 once.
        /// </summary>
        public double PriorityIndex {
            get {
                return 8;
            }
        }

        public IEnumerable<Guid> SystemOfUnitsIds {
            get {
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// No digits are shown after the comma and two are kept, the same as every other pressure
        /// unit here except the atmosphere unit.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting {
            get {
                return new PhysicalQuantityUnitFormatting {
                    DigitsAfterCommaForDisplay = 0,
                    DigitsAfterCommaForStorage = 2,
                    GroupDigits = true
                };
            }
        }

        /// <summary>
        /// Worked example: 0.25 internal becomes 0.25 × 1000 × 1000 = 250,000 Pa.
        /// </summary>
        public double DisplayValue(double internalValue) {
            return internalValue * 1000 * 1000;
        }
        /// <summary>
        /// Dividing by 1000 twice mirrors the two multiplications in DisplayValue; 250,000 Pa gives
        /// back 0.25, and round trips match up to floating-point rounding.
        /// </summary>
        public double InternalValue(double displayValue) {
            return displayValue / 1000 / 1000;
        }
    }


    /// <summary>
    /// The quantity that all eight units here point to through QuantityId; its IdValue is a static
    /// readonly field, so units declared above it in the file can still reference it.
    /// </summary>
    public class ExplosionPressureQuantity: IPhysicalQuantity {

        public static readonly Guid IdValue = new Guid("b31e56a0-8bc0-4224-a70e-21f5f5bfff26");

        public Guid Id {
            get {
                return IdValue;
            }
        }
        public string DisplayName {
            get {
                return IoC.LanguageIsEnglish ? "Explosion pressure" : "Давление взрыва";
            }
        }
    }


    /// <summary>
    /// One dekapascal is ten pascals, so its readings are one tenth of the Pascal unit's for the
    /// same pressure.
    /// </summary>
    public class ExplosionPressureDaPascalUnit: IPhysicalQuantityUnit {
        public static readonly Guid IdValue = new Guid("771ac4ca-8628-4922-b664-03f1eb9ee18b");

        public System.Guid Id {
            get {
                return IdValue;
            }
        }

        public Guid QuantityId {
            get {
                return ExplosionPressureQuantity.IdValue;
            }
        }

        public string DisplayName {
            get {
                return IoC.LanguageIsEnglish ? "Dekapascal" : "Декапаскаль";
            }
        }

        public string UnitStr {
            get {
                return IoC.LanguageIsEnglish ? "daPa" : "даПа";
            }
        }

        /// <summary>
        /// Sits just below Pascal in PriorityIndex.
        /// </summary>
        public double PriorityIndex {
            get {
                return 7;
            }
        }

        public IEnumerable<Guid> SystemOfUnitsIds {
            get {
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting {
            get {
                return new PhysicalQuantityUnitFormatting {
                    DigitsAfterCommaForDisplay = 0,
                    DigitsAfterCommaForStorage = 2,
                    GroupDigits = true
                };
            }
        }

        public double DisplayValue(double internalValue) {
            // Worked example: 0.25 internal is 250,000 Pa, divided by 10 gives 25,000 daPa.
            return internalValue * 1000 * 1000 / 10;
        }
        public double InternalValue(double displayValue) {
            // Reverse of DisplayValue: 25,000 / 1000 / 1000 × 10 = 0.25 internal.
            return displayValue / 1000 / 1000 * 10;
        }
    }


    /// <summary>
    /// The pascal figure is divided by 47.8802589804, the number of pascals this unit is taken to
    /// hold.
    /// </summary>
    public class ExplosionPressureLbPerFt2Unit: IPhysicalQuantityUnit {
        public static readonly Guid IdValue = new Guid("a6f1f4aa-af5d-4d80-9ac1-0cf04d394faa");

        public System.Guid Id {
            get {
                return IdValue;
            }
        }

        public Guid QuantityId {
            get {
                return ExplosionPressureQuantity.IdValue;
            }
        }

        public string DisplayName {
            get {
                return IoC.LanguageIsEnglish ? "Pound-force per square foot" : "Фунт-сила на квадратный фут";
            }
        }

        public string UnitStr {
            get {
                // The symbol is the same in both languages, unlike the names.
                return "psf";
            }
        }

        public double PriorityIndex {
            get {
                return 6;
            }
        }

        public IEnumerable<Guid> SystemOfUnitsIds {
            get {
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting {
            get {
                return new PhysicalQuantityUnitFormatting {
                    DigitsAfterCommaForDisplay = 0,
                    DigitsAfterCommaForStorage = 2,
                    GroupDigits = true
                };
            }
        }

        public double DisplayValue(double internalValue) {
            // Worked example: 0.001 internal is 1000 Pa, and 1000 / 47.8802589804 ≈ 20.89 psf.
            return internalValue * 1000 * 1000 / 47.8802589804;
        }
        public double InternalValue(double displayValue) {
            // Multiplies by the same constant that DisplayValue divides by; both must change
            // together or stored values drift on a round trip.
            return displayValue / 1000 / 1000 * 47.8802589804;
        }
    }


    /// <summary>
    /// The pascal figure is divided by 6894.757293178, the number of pascals this unit is taken to
    /// hold.
    /// </summary>
    public class ExplosionPressureLbPerIn2Unit: IPhysicalQuantityUnit {
        public static readonly Guid IdValue = new Guid("7f994ca2-4ee3-4ab6-83ff-c0a5f4b8badd");

        public System.Guid Id {
            get {
                return IdValue;
            }
        }

        public Guid QuantityId {
            get {
                return ExplosionPressureQuantity.IdValue;
            }
        }

        public string DisplayName {
            get {
                return IoC.LanguageIsEnglish ? "Pound-force per square inch" : "Фунт-сила на квадратный дюйм";
            }
        }

        public string UnitStr {
            get {
                return "psi";
            }
        }

        public double PriorityIndex {
            get {
                return 5;
            }
        }

        public IEnumerable<Guid> SystemOfUnitsIds {
            get {
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting {
            get {
                return new PhysicalQuantityUnitFormatting {
                    DigitsAfterCommaForDisplay = 0,
                    DigitsAfterCommaForStorage = 2,
                    GroupDigits = true
                };
            }
        }

        public double DisplayValue(double internalValue) {
            // Worked example: 0.1 internal is 100,000 Pa, and 100,000 / 6894.757293178 ≈ 14.50
            // psi.
            return internalValue * 1000 * 1000 / 6894.757293178;
        }
        public double InternalValue(double displayValue) {
            return displayValue / 1000 / 1000 * 6894.757293178;
        }
    }


    /// <summary>
    /// Builds on the millimetre water-column conversion below: its reading is that unit's reading
    /// for the same pressure divided by 0.0254.
    /// </summary>
    public class ExplosionPressureMilliInchWaterColumnUnit: IPhysicalQuantityUnit {
        public static readonly Guid IdValue = new Guid("04b93dfe-e2ab-479e-8913-04ee2b7da977");

        public System.Guid Id {
            get {
                return IdValue;
            }
        }

        public Guid QuantityId {
            get {
                return ExplosionPressureQuantity.IdValue;
            }
        }

        public string DisplayName {
            get {
                return IoC.LanguageIsEnglish ? "Mil of water column" : "Мил водного столба";
            }
        }

        public string UnitStr {
            get {
                // The symbol is not localized and stays the same in both languages.
                return "mil WC";
            }
        }

        public double PriorityIndex {
            get {
                return 4;
            }
        }

        public IEnumerable<Guid> SystemOfUnitsIds {
            get {
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting {
            get {
                return new PhysicalQuantityUnitFormatting {
                    DigitsAfterCommaForDisplay = 0,
                    DigitsAfterCommaForStorage = 2,
                    GroupDigits = true
                };
            }
        }

        public double DisplayValue(double internalValue) {
            // Pascals divided by Conversions.G give the same figure as the millimetre water-column
            // unit, and the further division by 0.0254 makes every reading here about 39.37 times
            // that figure.
            return internalValue * 1000 * 1000 / Conversions.G / 0.0254;
        }
        public double InternalValue(double displayValue) {
            // Multiplies back by both Conversions.G and 0.0254 after the two divisions by 1000,
            // exactly mirroring DisplayValue.
            return displayValue / 1000 / 1000 * Conversions.G * 0.0254;
        }
    }


    /// <summary>
    /// The pascal figure is divided by 133.322, the number of pascals this unit is taken to hold.
    /// </summary>
    public class ExplosionPressureMmMercuryColumnUnit: IPhysicalQuantityUnit {
        public static readonly Guid IdValue = new Guid("48774aca-600e-4927-844e-15c531fd9a41");

        public System.Guid Id {
            get {
                return IdValue;
            }
        }

        public Guid QuantityId {
            get {
                return ExplosionPressureQuantity.IdValue;
            }
        }

        public string DisplayName {
            get {
                return IoC.LanguageIsEnglish ? "Millimeter of mercury column" : "Миллиметр ртутного столба";
            }
        }

        public string UnitStr {
            get {
                return IoC.LanguageIsEnglish ? "mmHg" : "мм рт ст";
            }
        }

        public double PriorityIndex {
            get {
                return 3;
            }
        }

        public IEnumerable<Guid> SystemOfUnitsIds {
            get {
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting {
            get {
                return new PhysicalQuantityUnitFormatting {
                    DigitsAfterCommaForDisplay = 0,
                    DigitsAfterCommaForStorage = 2,
                    GroupDigits = true
                };
            }
        }

        public double DisplayValue(double internalValue) {
            // Worked example: 0.1 internal is 100,000 Pa, and 100,000 / 133.322 ≈ 750.06 mmHg.
            return internalValue * 1000 * 1000 / 133.322;
        }
        public double InternalValue(double displayValue) {
            return displayValue / 1000 / 1000 * 133.322;
        }
    }


    /// <summary>
    /// Converts through Conversions.G alone; the mil water-column unit reuses this same step, so a
    /// change to the constant moves both units.
    /// </summary>
    public class ExplosionPressureMmWaterColumnUnit: IPhysicalQuantityUnit {
        public static readonly Guid IdValue = new Guid("5b749a19-2430-4785-881e-270e0ca40681");

        public System.Guid Id {
            get {
                return IdValue;
            }
        }

        public Guid QuantityId {
            get {
                return ExplosionPressureQuantity.IdValue;
            }
        }

        public string DisplayName {
            get {
                return IoC.LanguageIsEnglish ? "Millimeter of water column" : "Миллиметр водного столба";
            }
        }

        public string UnitStr {
            get {
                return IoC.LanguageIsEnglish ? "mmH2O" : "мм вод ст";
            }
        }

        public double PriorityIndex {
            get {
                return 2;
            }
        }

        public IEnumerable<Guid> SystemOfUnitsIds {
            get {
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting {
            get {
                return new PhysicalQuantityUnitFormatting {
                    DigitsAfterCommaForDisplay = 0,
                    DigitsAfterCommaForStorage = 2,
                    GroupDigits = true
                };
            }
        }

        public double DisplayValue(double internalValue) {
            // Pascals divided by Conversions.G; the result scales linearly, so doubling the
            // internal value doubles the reading.
            return internalValue * 1000 * 1000 / Conversions.G;
        }
        public double InternalValue(double displayValue) {
            return displayValue / 1000 / 1000 * Conversions.G;
        }
    }


    /// <summary>
    /// The pascal figure is divided by 101325, the number of pascals this unit is taken to hold.
    /// </summary>
    public class ExplosionPressureStandartAtmosphereUnit: IPhysicalQuantityUnit {
        public static readonly Guid IdValue = new Guid("bdc3a762-3e66-4cd1-bf44-616642b6d099");

        public System.Guid Id {
            get {
                return IdValue;
            }
        }

        public Guid QuantityId {
            get {
                return ExplosionPressureQuantity.IdValue;
            }
        }

        public string DisplayName {
            get {
                return IoC.LanguageIsEnglish ? "Standard atmosphere" : "Физическая атмосфера";
            }
        }

        public string UnitStr {
            get {
                return IoC.LanguageIsEnglish ? "atm" : "атм";
            }
        }

        public double PriorityIndex {
            get {
                return 1;
            }
        }

        public IEnumerable<Guid> SystemOfUnitsIds {
            get {
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// Three digits are kept after the comma, one more than the other pressure units here, so a
        /// reading such as 1.234 atm is stored without losing its last digit.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting {
            get {
                return new PhysicalQuantityUnitFormatting {
                    DigitsAfterCommaForDisplay = 0,
                    DigitsAfterCommaForStorage = 3,
                    GroupDigits = true
                };
            }
        }

        public double DisplayValue(double internalValue) {
            // Worked example: 0.101325 internal is 101,325 Pa, which gives exactly 1 atm apart
            // from floating-point rounding.
            return internalValue * 1000*1000 / 101325;
        }
        public double InternalValue(double displayValue) {
            // The inverse: 1 atm / 1000 / 1000 × 101325 = 0.101325 internal.
            return displayValue / 1000 / 1000 * 101325;
        }
    }
}
